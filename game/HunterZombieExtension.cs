/*
 * Adds line-of-sight chasing to a TestZombie. Each frame both positions are rounded to tiles, and
 * the scan steps along the zombie's direction while tiles exist; landing on the player's tile
 * counts as a sighting. A sighting, or an ongoing hunt with the player still in the same row or
 * column, sets the player's tile as the goal at fast speed. Otherwise, unless the zombie has a
 * manual goal, it drops to slow speed and walks.
 */
using System;
using UnityEngine;

[Serializable]
public class HunterZombieExtension : MonoBehaviour
{
	public float fast;
	public float slow;
	
	private TestZombie zombie;
	private bool hunting;
	
	private GameObject model;
	
	public virtual void Awake ()
	{
		zombie = (TestZombie)gameObject.GetComponent(typeof(TestZombie));
		model = transform.Find("Model").gameObject;
	}
	
	public virtual void Update ()
	{
		Vector2 dir = zombie.getDir();
		var zombiePos = new Vector2(gameObject.transform.position.x, gameObject.transform.position.y);
		zombiePos.x = Mathf.Round(zombiePos.x);
		zombiePos.y = Mathf.Round(zombiePos.y);
		var playerPos = new Vector2(Player._this.transform.position.x, Player._this.transform.position.y);
		playerPos.x = Mathf.Round(playerPos.x);
		playerPos.y = Mathf.Round(playerPos.y);
		var pos = zombiePos;
		
		// With a zero direction, pos never advances and the scan would never end, so stopped
		// zombies skip it.
		if (dir != Vector2.zero) {
			var hit = false;
			while (TileMap._this.getTileAt((int)pos.x, (int)pos.y)) {
				if (pos == playerPos) {
					hit = true;
					break;
				}
				
				pos += dir;
			}
		
			
			if (hit || (hunting 
						&& (playerPos.x == zombiePos.x || playerPos.y == zombiePos.y))) {
				gameObject.SendMessage("setGoal", playerPos);
				gameObject.SendMessage("setSpeed", fast);
				hunting = true;
				if (model.animation["Walk"].enabled)
					model.animation.CrossFade("Hunt", 0.2f);
			} 
			else if (!zombie.hasException()) {
				hunting = false;
				gameObject.SendMessage("setSpeed", slow);
				if (model.animation["Hunt"].enabled)
					model.animation.CrossFade("Walk", 0.2f);
			}
		}
	}

}
