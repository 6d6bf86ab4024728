/*
 * Scrolls this object left at 1.5 units per second and wraps it from x -6 back to x 7, so it loops
 * across the menu.
 */
using UnityEngine;

[System.Serializable]
public class MenuPlayerController : MonoBehaviour
{
    public Renderer render;

	public virtual void Update()
	{
		transform.position = new Vector3(transform.position.x - Time.deltaTime * 1.5f, transform.position.y, transform.position.z);
		if(transform.position.x <= -6)
			transform.position = new Vector3(7, transform.position.y, transform.position.z);
	}

    public virtual void Main()
	{
	}
}
