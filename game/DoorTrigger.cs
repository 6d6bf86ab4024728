/*
 * Acts as the exit door: the open flag picks between two materials, trigger toggles it and
 * refreshes the look, and the Player entering while it is open is sent win.
 */
using System;
using UnityEngine;

[Serializable]
public class DoorTrigger : MonoBehaviour
{
	public bool open;
	public Material openMaterial;
	public Material closedMaterial;
	
	public virtual void Start ()
	{
		handleUpdate();
	}
	
	public virtual void handleUpdate ()
	{
		gameObject.renderer.material = !open ? closedMaterial : openMaterial;
	}
	
	public virtual void trigger ()
	{
		open = !open;
		handleUpdate();
	}
	
	public virtual void OnTriggerEnter2D (Collider2D coll)
	{
		if (open && coll.gameObject.name == "Player") {
			Player._this.SendMessage("win");
		}
	}

}
