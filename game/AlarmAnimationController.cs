/*
 * Toggles an alarm object between active and idle looks; its animation, the child "Alarm Wave"
 * particles and the material change together, and animating records which state was set last.
 */
using System;

[Serializable]
public class AlarmAnimationController : UnityEngine.MonoBehaviour
{
    public UnityEngine.Material activatedMat;
    public UnityEngine.Material deactivatedMat;
    public bool animating; // = false

    public virtual void activate()
    {
        animating = true;
        gameObject.animation.Play();
        gameObject.transform.Find("Alarm Wave").gameObject.particleSystem.Play();
        gameObject.renderer.material = activatedMat;
    }

    public virtual void deactivate()
    {
        animating = false;
        gameObject.animation["alarm_bloat"].time = 0;
        gameObject.transform.Find("Alarm Wave").gameObject.particleSystem.Stop();
        // Sampling after the rewind applies the first frame, so Stop leaves the model in its rest
        // pose instead of mid-bloat.
        gameObject.animation.Sample();
        gameObject.animation.Stop();
        gameObject.renderer.material = deactivatedMat;
    }
}
