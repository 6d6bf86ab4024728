/*
 * Moves this object tile by tile toward target along TileMap's stored directions, at a speed
 * capped by the player's current speed, and plays Walk or Idle to match. Each frame it reads the
 * direction for the target's rounded tile and adopts it when MovementUtil.isDone returns true. It
 * moves only while the target is farther than keepDistance on either axis.
 */
using UnityEngine;

[System.Serializable]
public class FollowMovement : MonoBehaviour
{
	public float speed;

    public Transform target;

    public float keepDistance;
	
	private TileMap tileMap;
	
	public Vector2 dir;
	private Vector3 nextTile;
	
	private GameObject model;

	private float maxSpeed;
	
	public virtual void Start ()
	{
		tileMap = TileMap._this;

        nextTile = new Vector2(Mathf.Round(gameObject.transform.position.x), Mathf.Round(gameObject.transform.position.y));
		
		model = transform.Find("Model").gameObject;

		maxSpeed = speed;
	}
	
	public virtual void Update ()
	{
        if (PlayerController._this.speed < maxSpeed)
            speed = PlayerController._this.speed;
        else
            speed = maxSpeed;

        model.animation["Walk"].speed = speed;

        bool done = MovementUtil.isDone(gameObject, dir, (Vector2)nextTile);

		Vector2 goal = new Vector2(Mathf.Round(target.position.x), Mathf.Round(target.position.y));
        Vector2 pos = new Vector2(Mathf.Round(gameObject.transform.position.x), Mathf.Round(gameObject.transform.position.y));
		Vector2 nav = tileMap.getNavAt((int)goal.x, (int)goal.y, (int)pos.x, (int)pos.y);
		
		if(done)
		{
			// On a turn, for example dir (1,0) to nav (0,1), the absolute axes differ, so the
			// position snaps to nextTile to stay on the grid. Going straight on or reversing keeps
			// the current position.
			if(Mathf.Abs(nav.x) - Mathf.Abs(dir.x) != 0 || Mathf.Abs(nav.y) - Mathf.Abs(dir.y) != 0)
				gameObject.transform.position = nextTile;
			
			nextTile += (Vector3)nav;
			dir = nav;
		}
		// Opposite vectors sum to zero, for example dir (1,0) and nav (-1,0). Then nextTile steps
		// back one tile and the direction flips at once instead of finishing the step.
		if(nav.x + dir.x == 0 && nav.y + dir.y == 0)
		{
			nextTile -= (Vector3)dir;
			dir = nav;
		}
		
		//Rotate
		MovementUtil.handleRotation(gameObject, dir);
        
        Vector2 posDif = target.position - gameObject.transform.position;
        
        if(Mathf.Abs(posDif.x) > keepDistance || Mathf.Abs(posDif.y) > keepDistance)
        {
            //Move
            gameObject.transform.position += (Vector3)(dir * speed * Time.deltaTime);

			if (!model.animation["Walk"].enabled)
				model.animation.CrossFade("Walk", 0.2f);
        }
		else
		{
			if (model.animation["Walk"].enabled)
				model.animation.CrossFade("Idle", 0.2f);
		}
	}

	public virtual void Main()
	{
	}
}
