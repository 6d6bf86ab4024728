/*
 * Holds shared tile-movement helpers. directions and rotations are parallel arrays, where index i
 * pairs a unit step with a Z angle; for example, (0,-1) maps to 180.
 */
using System;
using UnityEngine;

[Serializable]
public class MovementUtil : MonoBehaviour
{
	[NonSerialized]
	public static Vector2[] directions = new Vector2[] {
											new Vector2(1, 0),
											new Vector2(0, -1),
											new Vector2(-1, 0),
											new Vector2(0, 1)
	};
		
	[NonSerialized]
	public static int[] rotations = new int[] {
											270,
											180,
											90, 
											0
	};
	
	public static bool isDone (GameObject gameObject, Vector2 dir, Vector2 nextTile)
	{
		Vector3 pos = gameObject.transform.position;
		// Done once the object reaches or passes nextTile along its moving axis; a zero direction
		// counts as done, so a stopped mover picks a new step.
		return dir.x > 0
				&& pos.x >= nextTile.x
				|| dir.y > 0
				&& pos.y >= nextTile.y
				|| dir.x < 0
				&& pos.x <= nextTile.x
				|| dir.y < 0
				&& pos.y <= nextTile.y
				|| dir == Vector2.zero;
	}
	
	public static void handleRotation (GameObject gameObject, Vector2 dir)
	{
		// A direction that is not in the table, such as zero, leaves rotation unchanged.
		for (var i = 0; i < directions.Length; i++) {
			if (dir == directions[i]) {
				iTween.RotateUpdate(gameObject, new Vector3(0, 0, rotations[i]), 1f);
			}
		}
	}

}
