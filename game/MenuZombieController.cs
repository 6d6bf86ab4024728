/*
 * Sets the model's Walk animation speed to 1.6 on wake. Each frame it scrolls left at 1.5 units
 * per second and wraps from below x -6 back to x 7.
 */
using UnityEngine;

[System.Serializable]
public class MenuZombieController : MonoBehaviour
{
	public Renderer render;
	public GameObject model;
	
	public virtual void Awake()
	{
		model.animation["Walk"].speed = 1.6f;
	}
	public virtual void Update()
	{
		transform.position = new Vector3(transform.position.x - Time.deltaTime * 1.5f, transform.position.y, transform.position.z);
		if(transform.position.x < -6)
			transform.position = new Vector3(7, transform.position.y, transform.position.z);
	}
	
	public virtual void Main()
	{
	}
}
