/*
 * Works as a damage zone: on each physics step the Player stays inside, it is hurt by amount
 * scaled by frame time and flagged as in a cloud, and leaving clears the flag.
 */
using System;
using UnityEngine;

[Serializable]
public class CloudTrigger : MonoBehaviour
{
	public float amount;
	
	public virtual void OnTriggerStay2D (Collider2D coll)
	{
		if (coll.gameObject.name == "Player") {
			coll.gameObject.SendMessage("hurt", amount * Time.deltaTime);
			coll.gameObject.SendMessage("setCloud", true);
		}	
	}
	
	public virtual void OnTriggerExit2D (Collider2D coll)
	{
		if (coll.gameObject.name == "Player") {
			coll.gameObject.SendMessage("setCloud", false);	
		}	
	}

}
