/*
 * Drives the player on the tile grid. Input is buffered in lastValidInput only when it uses a
 * single axis and the tile beyond nextTile exists. When isDone reports nextTile reached, the move
 * commits: the player snaps to the tile on a turn and nextTile advances, or the player stops at a
 * wall. A reversal takes effect mid-tile. Speed changes additively, and the direction drives
 * rotation and animations.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class PlayerController : MonoBehaviour
{
	[NonSerialized]
	public static PlayerController _this;
	public float speed;
	public Vector2 dir;
	
	public ParticleSystem nitroParticle;
	public AudioClip bumpSound;
	
	public AudioSource slowsrc;
	
	private TileMap tileMap;
	private Vector2 lastValidInput;
	private Vector3 nextTile;
	
	private bool isSlow;
	
	private GameObject wheelchair;
	private GameObject hero;
	
	private bool bumped;
	
	private bool special;
	
	public virtual void Start ()
	{
		_this = this;
		isSlow = false;
		tileMap = TileMap._this;
		// Rounding the spawn position makes the nearest tile the first target.
		nextTile = new Vector2(Mathf.Round(gameObject.transform.position.x), Mathf.Round(gameObject.transform.position.y));
		lastValidInput = dir;
		wheelchair = transform.Find("WheelChairModel").gameObject;
		hero = transform.Find("HeroModel").gameObject;
		bumped = false;
		special = false;

	}
	
	public virtual IEnumerator speedUpNitro (object args)
	{
		var values = (float[])args;
		nitroParticle.Play();
		playBoostAnimation();
		float passed = 0;
		// values[0] is the extra speed and values[1] the seconds. The same amount is subtracted
		// later, so overlapping boosts stack and each removes only its own share.
		speed += values[0];
		while (passed < values[1]) {
			passed += Time.deltaTime;
			yield return null;
		}
		speed -= values[0];
		nitroParticle.Stop();
	}
	
	public virtual void addSpeed (float amt)
	{
		speed += amt;
	}
	
	public virtual void playBoostAnimation ()
	{
		hero.animation.CrossFade("Boost",0.2f);
	}
	
	public virtual bool isOnSlow ()
	{
		return isSlow;
	}
	
	public virtual void setSlow (bool @bool)
	{
		if (@bool) {
			slowsrc.Play();
		} else  {
			slowsrc.Pause();
		}
		
		isSlow = @bool;
	}

	public virtual void Update ()
	{
		// The wheels animate at half the movement speed.
		wheelchair.animation["Drive"].speed = speed * 0.5f;
		var done = MovementUtil.isDone(gameObject, dir, nextTile);
	
		var input = UniversalInput.getInput();
		// The != between the two zero tests accepts exactly one non-zero axis: (1,0) passes, while
		// (1,1) and (0,0) keep the previous buffered choice.
		if ((input.x == 0) != (input.y == 0)  
				&& tileMap.getTileAt((int)(nextTile.x + input.x), (int)(nextTile.y + input.y))) {
			lastValidInput = input;
		}
		if (done) {
			if (dir != lastValidInput) {
				// Snapping on a turn drops any overshoot past the tile, so the new axis starts
				// aligned.
				gameObject.transform.position = nextTile;
			}
			if (tileMap.getTileAt((int)(nextTile.x + lastValidInput.x), (int)(nextTile.y + lastValidInput.y))) {
				// A zero sum means the new direction exactly reverses the old one, and that case
				// gets no turn animation.
				if (lastValidInput.x + dir.x != 0 || lastValidInput.y + dir.y != 0) {
					if (dir != lastValidInput) {
						// The turn clip depends on the old and new heading: for example, heading
						// (1,0) and turning to (0,-1) plays Right, while turning to (0,1) plays
						// Left.
						if (dir.x == 1) {
							if (lastValidInput.y == -1) 
		                    	hero.animation.CrossFade("Right",0.2f);
							else
								hero.animation.CrossFade("Left",0.2f);
						}
						else if (dir.x == -1) {
							if (lastValidInput.y == 1) 
		                    	hero.animation.CrossFade("Right",0.2f);
							else
								hero.animation.CrossFade("Left",0.2f);
						}
						else if (dir.y == 1) {
							if (lastValidInput.x == 1) 
		                    	hero.animation.CrossFade("Right",0.2f);
							else
								hero.animation.CrossFade("Left",0.2f);
						}
						else if (dir.y == -1) {
							if (lastValidInput.x == -1) 
		                    	hero.animation.CrossFade("Right",0.2f);
							else
								hero.animation.CrossFade("Left",0.2f);
						}
						
					}
				}

				dir = lastValidInput;
				nextTile += (Vector3)dir;
			}
			else {	
				// The buffered direction is blocked, so the player stops on nextTile.
				dir.x = 0;
				dir.y = 0;
			}	
		}
		else {
			// Mid-tile, only an exact reversal is taken at once, and nextTile steps back to the
			// tile just left.
			if (lastValidInput.x + dir.x == 0 && lastValidInput.y + dir.y == 0) {
				dir = lastValidInput;
				nextTile += (Vector3)dir;	
			}
		}

		if (dir == Vector2.zero) {
			wheelchair.animation.Stop();
			// bumped makes the bump clip and sound play once per stop instead of every frame.
			if (!bumped && (!hero.animation["Bump"].enabled)) {
				bumped = true;
				hero.animation.CrossFade("Bump",0.2f);
				AudioSource.PlayClipAtPoint(bumpSound, transform.position);
			}
		}
		else {
			bumped = false;
			if (!wheelchair.animation.isPlaying) {
				wheelchair.animation.Play();
			}
			if (!hero.animation.isPlaying) {
				hero.animation.CrossFade("Drive",0.2f);
			}
			// Time is rounded to whole seconds and compared with a random 0 to 99 value; when they
			// match, one of four idle gestures is picked.
			if (Mathf.Round(Time.time) % 100 == UnityEngine.Random.Range(0, 100)) {
				var rnd = UnityEngine.Random.Range(0, 4);
				if (rnd == 0) {
					hero.animation.CrossFade("Angry", 0.2f);
				} else if (rnd == 1) {
					hero.animation.CrossFade("Follow", 0.2f);
				} else if (rnd == 2) {
					hero.animation.CrossFade("Salute", 0.2f);
				} else if (rnd == 3) {
					hero.animation.CrossFade("Scratch", 0.2f);
				}
			}
		}
		MovementUtil.handleRotation(gameObject, dir);
		// The player moves speed tiles per second; next frame, isDone catches the overshoot.
		gameObject.transform.position += (Vector3)(dir * speed * Time.deltaTime);
	}
}
