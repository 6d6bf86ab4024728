/*
 * Shows the briefing canvas with game time frozen; once duration real seconds have passed, any key
 * hides it and sets timeScale back to 1.
 */
using System;

[Serializable]
public class MissionBriefing : UnityEngine.MonoBehaviour
{
    public float duration;
    private bool showing;
    private float timeStamp;
    private bool isSet; // = false

    public virtual void Awake()
    {
        ((UnityEngine.Canvas) gameObject.GetComponent(typeof(UnityEngine.Canvas))).enabled = true;
        UnityEngine.Time.timeScale = 0;
        showing = true;
    }

    public virtual void Update()
    {
        if (!isSet)
        {
            // Timing starts at the first Update and uses real time, because scaled time stands
            // still while timeScale is 0.
            timeStamp = UnityEngine.Time.realtimeSinceStartup;
            isSet = true;
        }

        if (showing)
            if (UnityEngine.Input.anyKey)
                if ((UnityEngine.Time.realtimeSinceStartup - timeStamp) >= duration)
                {
                    showing = false;
                    ((UnityEngine.Canvas) gameObject.GetComponent(typeof(UnityEngine.Canvas))).enabled = false;
                    UnityEngine.Time.timeScale = 1;
                }
    }
}
