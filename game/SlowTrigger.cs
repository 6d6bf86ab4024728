/*
 * Works as a slow zone: the Player inside, not yet marked slow, is flagged and loses slowDown
 * speed, and on exit the flag clears and slowDown is added back.
 */
using System;
using UnityEngine;

[Serializable]
public class SlowTrigger : MonoBehaviour
{
	public float slowDown;
	
	public virtual void OnTriggerStay2D (Collider2D coll)
	{
		// The isOnSlow check stops each stay step from subtracting again.
		if (coll.gameObject.name == "Player" 
				&& !((PlayerController) coll.GetComponent(typeof(PlayerController))).isOnSlow()) {
			Player._this.gameObject.SendMessage("setSlow", true);
			Player._this.gameObject.SendMessage("addSpeed", -slowDown);
		}	
	}
	
	public virtual void OnTriggerExit2D (Collider2D coll)
	{
		if (coll.gameObject.name == "Player" 
				&& ((PlayerController) coll.GetComponent(typeof(PlayerController))).isOnSlow()) {
			Player._this.gameObject.SendMessage("setSlow", false);	
			Player._this.gameObject.SendMessage("addSpeed", slowDown);
		}
	}

}
