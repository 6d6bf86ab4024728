/*
 * Pauses the game and fades in the message canvas when an object named "Player" enters this
 * trigger, then hides the canvas, restores time and destroys itself once a key is held after
 * minDuration real seconds.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class TutorialTrigger : MonoBehaviour
{
    public float minDuration;
    public GameObject message;
    private bool triggered;
    private float lastActivation;
    private Image img;
    public virtual void Awake()
    {
        img = (Image)message.transform.Find("MessageImage").GetComponent(typeof(Image));
    }
    public virtual void OnTriggerEnter2D(Collider2D other)
    {
        if (!triggered && other.gameObject.name == "Player")
        {
            Time.timeScale = 0;
            // Real time is used because timeScale 0 stops scaled time.
            lastActivation = Time.realtimeSinceStartup;
            triggered = true;
            ((Canvas)message.GetComponent(typeof(Canvas))).enabled = true;
            Color imgColor = img.color;
            imgColor.a = 0;
            img.color = imgColor;
        }
    }
    public virtual void Update()
    {
        Color imgColor = img.color;
        // Lerp clamps at 1, so alpha is full after a third of a real second; 0.15 s gives 0.45.
        imgColor.a = Mathf.Lerp(0, 1, (Time.realtimeSinceStartup - lastActivation) * 3);
        img.color = imgColor;
        // Keys are ignored until minDuration real seconds pass.
        if (triggered && Time.realtimeSinceStartup - lastActivation >= minDuration)
            if (Input.anyKey)
            {
                ((Canvas)message.GetComponent(typeof(Canvas))).enabled = false;
                Time.timeScale = 1;
                Destroy(gameObject);
            }
    }
}
