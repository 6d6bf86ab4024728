/*
 * Plays its clip at the object's position every ten seconds: Update starts play only when none is
 * pending, and play clears isPlaying after its wait.
 */
using System;
using System.Collections;

[Serializable]
public class SurvivorSound : UnityEngine.MonoBehaviour
{
    public UnityEngine.AudioClip sound;
    private bool isPlaying; // = false

    public virtual void Update()
    {
        if (!isPlaying)
            StartCoroutine_Auto(play());
    }

    public virtual IEnumerator play()
    {
        isPlaying = true;
        UnityEngine.AudioSource.PlayClipAtPoint(sound, transform.position);
        yield return new UnityEngine.WaitForSeconds(10);
        isPlaying = false;
    }
}
