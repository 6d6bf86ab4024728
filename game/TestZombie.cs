/*
 * Moves a zombie tile by tile, with TileMap.getNavAt giving each step from nextTile. The target is
 * one of three: patrol goals cycled by goalCount, a manualGoal from setGoal, or a cycled
 * manualPath from setPath. The goalException and pathException flags choose between them. Other
 * scripts set these through messages, and HunterZombieExtension reads getDir and hasException
 * every frame.
 */
using System;
using UnityEngine;

[Serializable]
public class TestZombie : MonoBehaviour
{
	public float speed;
	public Vector2[] goals;
	
	private bool goalException;
	private bool pathException;
	
	private Vector2 manualGoal;
	private Vector2[] manualPath;
	
	private bool cancelManually;
	
	private TileMap tileMap;
	private Vector2 dir;
	
	private Vector3 nextTile;
	private int goalCount;
	
	private GameObject model;

	public virtual void Awake ()
	{
		goalException = false;
		tileMap = TileMap._this;
		nextTile = new Vector2(Mathf.Round(gameObject.transform.position.x), Mathf.Round(gameObject.transform.position.y));
		goalCount = 0;
		model = transform.Find("Model").gameObject;
	}
	
	public virtual void setGoal (Vector2 goal)
	{
		goalException = true;
		pathException = false;
		manualGoal = goal;
	}
	
	public virtual void setPath (Vector2[] path)
	{
		goalException = true;
		pathException = true;
		manualPath = path;
	}
	
	public virtual void setSpeed (float amt)
	{
		speed = amt;
	}
	
	public virtual Vector2 getDir ()
	{
		return dir;
	}
	
	public virtual Vector3 getNextTile ()
	{
		return nextTile;
	}
	
	public virtual bool hasException ()
	{
		return goalException;
	}
	
	public virtual void setGoalException (bool @bool)
	{
		goalException = @bool;
	}
	
	public virtual void setPathException (bool @bool)
	{
		pathException = @bool;
	}
	
	public virtual void Update ()
	{
		model.animation["Walk"].speed =  speed * 0.8f	;
	
		// Only zombies without the hunter script play the random limp and stumble gestures.
		if (gameObject.GetComponent("HunterZombieExtension") == null )
		{
			model.animation["Humpel"].speed =  speed * 0.8f	;
			if (Mathf.Round(Time.time) % 100 == UnityEngine.Random.Range(0, 100)) {
					var rnd = UnityEngine.Random.Range(0, 4);
					if (rnd == 0) {
						model.animation.CrossFade("Humpel", 0.2f);
					} else if (rnd == 1) {
						model.animation.CrossFade("Stumble", 0.2f);
					}
			}
			else if (!model.animation.isPlaying)
			{
					model.animation.CrossFade("Walk",0.2f);
			}
		}
		
		if (MovementUtil.isDone(gameObject, dir, nextTile)) {
			// With no goalException, the zombie patrols; otherwise pathException picks manualPath
			// over manualGoal. For example, after setPath both flags are true, so
			// manualPath[goalCount % length] is used.
			var goal = !goalException ? goals[goalCount % goals.Length] : (!pathException ? manualGoal : manualPath[goalCount % manualPath.Length]);
			var next = tileMap.getNavAt((int)goal.x, (int)goal.y, (int)nextTile.x, (int)nextTile.y);
			
			if (next == Vector2.zero) {
				// A zero step means the goal is reached. goalException takes pathException's
				// value, so a manual goal (pathException false) falls back to patrol while a path
				// stays active, and goalCount advances to the next waypoint.
				goalException = pathException;
				goalCount++;
				
				goal = !goalException ? goals[goalCount % goals.Length] : (!pathException ? manualGoal : manualPath[goalCount % manualPath.Length]);
				next = tileMap.getNavAt((int)goal.x, (int)goal.y, (int)nextTile.x, (int)nextTile.y);
			}
			// The zombie snaps to the tile only when it changes axis, starts or stops; straight
			// runs and reversals keep their progress.
			if (Mathf.Abs(next.x) - Mathf.Abs(dir.x) != 0 || Mathf.Abs(next.y) - Mathf.Abs(dir.y) != 0) {
				gameObject.transform.position = nextTile;	
			}
			nextTile += (Vector3)next;
			dir = next;
		}

		MovementUtil.handleRotation(gameObject, dir);
		// A zero step leaves the zombie standing this frame.
		gameObject.transform.position += (Vector3)(dir * speed * Time.deltaTime);
	}

}
