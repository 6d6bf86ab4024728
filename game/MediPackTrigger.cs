/*
 * Works as a collectible: when the Player enters, the objective is sent this object to check off,
 * then the pickup is destroyed and its sound plays.
 */
using System;
using UnityEngine;

[Serializable]
public class MediPackTrigger : MonoBehaviour
{
	public GameObject objective;
	public AudioClip sound;
	
	public virtual void OnTriggerEnter2D (Collider2D coll)
	{
		if (coll.gameObject.name == "Player") {
			objective.SendMessage("check", gameObject);
			UnityEngine.Object.Destroy(gameObject);
			AudioSource.PlayClipAtPoint(sound, transform.position);
			
		}
	}

}
