using System;
using UnityEngine;

[Serializable]
public class SurvivorSignAnimation : MonoBehaviour
{
	public float amt;
	public float speed;
	public float rotSpeed;
	
	public virtual void Update ()
	{
		gameObject.transform.Rotate(Vector3.back * rotSpeed * Time.deltaTime);
		// scale goes from 1 to 1 + amt; with amt 1, z swings between -1.5 and -3.
		var scale = 1 + ((1 + Mathf.Sin(Time.realtimeSinceStartup * speed)) / 2) * amt;
		var newZ = -1.5f * scale;
		gameObject.transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, newZ);
	}

}
