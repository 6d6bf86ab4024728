/*
 * Keeps at least the aspectW:aspectH area visible to an orthographic camera by enlarging its size
 * on narrower screens; Start records the designed size, and Update clamps again whenever the
 * screen size changes.
 */
using System;

[Serializable]
public class CameraClampAspect : UnityEngine.MonoBehaviour
{
    public float aspectW = 16;
    public float aspectH = 9;
    public bool shouldUpdate = true;
    private int lastWidth; // = 0
    private int lastHeight; // = 0
    private float stdSize;

    public virtual void Start()
    {
        stdSize = gameObject.camera.orthographicSize;
        clamp();
    }

    public virtual void Update()
    {
        if (shouldUpdate)
            if ((lastWidth != UnityEngine.Screen.width) || (lastHeight != UnityEngine.Screen.height))
                clamp();
    }

    public virtual void clamp()
    {
        lastWidth = UnityEngine.Screen.width;
        lastHeight = UnityEngine.Screen.height;
        float screenAspect = (float)UnityEngine.Screen.width / UnityEngine.Screen.height;
        float targetAspect = (aspectW / aspectH);
        float scale = (targetAspect / screenAspect);
        // Example: a 16/9 target (1.78) on a 4:3 screen (1.33) gives scale 1.33, so the size grows
        // by a third; wider screens give scale ≤ 1 and keep the designed size.
        gameObject.camera.orthographicSize = ((scale <= 1) ? stdSize : (stdSize * scale));
    }
}
