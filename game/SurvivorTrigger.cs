/*
 * Makes a survivor rescuable: on the Player's first touch, while FollowMovement is still disabled,
 * the objective is checked and the survivor joins the player's chain. Survivors therefore trail in
 * the order they are rescued.
 */
using System;
using UnityEngine;

[Serializable]
public class SurvivorTrigger : MonoBehaviour
{
	public GameObject objective;
	public AudioClip sound;
	
	private GameObject sign;
	private FollowMovement mov;

	public virtual void Awake()
	{
		mov = (FollowMovement)gameObject.GetComponent(typeof(FollowMovement));
		sign = transform.Find("SurvivorSign").Find("Model").gameObject;
	}
	
	public virtual void OnTriggerEnter2D (Collider2D coll)
	{
		if (coll.gameObject.name == "Player" && !mov.enabled) {
			objective.SendMessage("check", gameObject);
			mov.enabled = true;
			// The target is read before addChain, so this survivor follows the previous tail and
			// not itself.
			mov.target = Player._this.getLastChain();
			Player._this.addChain(this.transform);
			AudioSource.PlayClipAtPoint(sound, transform.position);
			
		}
	}
	
	public virtual void Update () {
		// The sign shows only until the survivor is rescued.
		if (mov.enabled) {
			sign.renderer.enabled = false;
		} else {
			sign.renderer.enabled = true;
		}
		
	}


}
