/*
 * Raises an alarm when any collider enters this trigger: every object tagged Enemy is sent the
 * rallying path, the alarm is activated and the button model swaps to its pressed mesh and
 * material. A coroutine adds up frame time until it reaches duration, then deactivate restores the
 * normal look and silences the alarm. It also clears each enemy's goal and path exceptions, so
 * they return to their own goals.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class AlarmTrigger : MonoBehaviour
{
	public Vector2[] rallyingPath;
	public GameObject alarm;
	
	public Mesh pressedMesh;
	public Mesh normalMesh;
	
	public Material pressedMat;
	public Material normalMat;
	
	public float duration;
	
	private bool activated;
	private GameObject model;
	
	public virtual void Start ()
	{
		model = transform.FindChild("default").gameObject;
	}
	
	public virtual void OnTriggerEnter2D (Collider2D coll)
	{
		// While the alarm is active, further entries are ignored, so the timer is not restarted.
		if (!activated) {
			foreach (GameObject enemy in GameObject.FindGameObjectsWithTag("Enemy")) {
				enemy.SendMessage("setPath", rallyingPath);
			}
			StartCoroutine(activate(duration));
		}
	}
	
	public virtual IEnumerator activate (float duration)
	{
		activated = true;
		alarm.SendMessage("activate");
		((MeshFilter)model.GetComponent(typeof(MeshFilter))).mesh = pressedMesh;
		model.renderer.material = pressedMat;
		float passed = 0;
		while (passed < duration) {
			passed += Time.deltaTime;
			yield return null;
		}
		deactivate();
	}
	
	public virtual void deactivate ()
	{
		activated = false;
		alarm.SendMessage("deactivate");
		((MeshFilter)model.GetComponent(typeof(MeshFilter))).mesh = normalMesh;
		model.renderer.material = normalMat;
		foreach (GameObject enemy in GameObject.FindGameObjectsWithTag("Enemy")) {
			enemy.SendMessage("setGoalException", false);
			enemy.SendMessage("setPathException", false);
		}
	}

}
