/*
 * Works as an oxygen pickup: the Player gets amount through addOxygen, the particle is copied at
 * the pack's position, the sound plays and the pack is destroyed.
 */
using System;
using UnityEngine;

[Serializable]
public class OxygenPackTrigger : MonoBehaviour
{
	public float amount;
	public ParticleSystem particle;
	public AudioClip sound;
	
	public virtual void OnTriggerEnter2D (Collider2D other)
	{
		if (other.gameObject.name == "Player") {
			other.gameObject.SendMessage("addOxygen",amount);
			var particles = (ParticleSystem)UnityEngine.Object.Instantiate(particle);
			particles.transform.position = gameObject.transform.position;
			AudioSource.PlayClipAtPoint(sound, transform.position);
			UnityEngine.Object.Destroy(gameObject);
		}
	}

}
