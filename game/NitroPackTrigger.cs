/*
 * Works as a one-shot pickup: the Player gets amount and durationSec as a two-element array
 * through speedUpNitro, then the pack is destroyed and its sound plays.
 */
using System;
using UnityEngine;

[Serializable]
public class NitroPackTrigger : MonoBehaviour
{
	public float amount;
	public float durationSec;
	public AudioClip sound;
	
	public virtual void OnTriggerEnter2D (Collider2D other)
	{
		if (other.gameObject.name == "Player") {
			other.gameObject.SendMessage("speedUpNitro", new float[] { amount, durationSec });
			UnityEngine.Object.Destroy(gameObject);
			AudioSource.PlayClipAtPoint(sound, transform.position);
		}
	}

}
