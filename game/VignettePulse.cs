/*
 * Fades the vignette image in while Player oxygen is below 0.35 and out otherwise. It also pulses
 * the image's size on a sine wave around the size recorded in Awake.
 */
using UnityEngine;

[System.Serializable]
public class VignettePulse : MonoBehaviour
{
    public float amt;
    public float speed;
    private RectTransform trans;
    private UnityEngine.UI.Image img;
    private Vector2 size;

    public virtual void Awake()
    {
        trans = (RectTransform)gameObject.GetComponent(typeof(RectTransform));
        size = trans.sizeDelta;
        img = (UnityEngine.UI.Image)gameObject.GetComponent(typeof(UnityEngine.UI.Image));
    }

    public virtual void Update()
    {
        if (Player._this.oxygen < 0.35f)
        {
            img.color = new Color(img.color.r, img.color.g, img.color.b, Mathf.Lerp(img.color.a, 1, Time.deltaTime));
        }
        else
        {
            img.color = new Color(img.color.r, img.color.g, img.color.b, Mathf.Lerp(img.color.a, 0, Time.deltaTime));
        }

        // The sine is mapped from -1..1 to 0..1, so scale swings between 1 and 1 + amt; with amt
        // 0.2 that is 1 to 1.2. Using real time keeps the pulse running during a pause.
        float scale = 1 + ((1 + Mathf.Sin(Time.realtimeSinceStartup * speed)) / 2) * amt;

        trans.sizeDelta = new Vector2(size.x * scale, trans.sizeDelta.y);
        trans.sizeDelta = new Vector2(trans.sizeDelta.x, size.y * scale);
    }

    public virtual void Main()
    {
    }
}
