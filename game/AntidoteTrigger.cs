/*
 * Works as a one-shot pickup: when the Player enters, it gets speedUp and duration as a
 * two-element array, then the pickup is destroyed and its sound plays.
 */
using System;
using UnityEngine;

[Serializable]
public class AntidoteTrigger : MonoBehaviour
{
	public float duration;
	public float speedUp;
	public AudioClip sound;
	
	public virtual void OnTriggerEnter2D (Collider2D coll)
	{
		if (coll.gameObject.name == "Player") {
			coll.SendMessage("gotAntidote", new float[] { speedUp, duration });
			UnityEngine.Object.Destroy(gameObject);
			AudioSource.PlayClipAtPoint(sound, transform.position);
		}
	}

}
