/*
 * Tracks a collect objective. Awake registers the static instance and sets remaining to the number
 * of collectibles. check nulls each matching slot and decrements remaining, and when it first
 * reaches zero, every trigger object is sent trigger.
 */
using System;
using UnityEngine;

[Serializable]
public class ObjectiveCollect : MonoBehaviour
{
	[NonSerialized]
	public static ObjectiveCollect _this;
	public GameObject[] collectibles;
	public GameObject[] triggers;
	public string[] appearances;
	
	private int remaining;
	
	private bool completed;
	
	public ObjectiveCollect ()
	{
		// Empty defaults let Awake and complete run when nothing is assigned.
		collectibles = new GameObject[0];
		triggers = new GameObject[0];
	}
	
	public virtual void Awake ()
	{
		_this = this;
		remaining = collectibles.Length;
	}
	
	public virtual void check (GameObject obj)
	{
		if (!completed) {
			for (int i = 0; i < collectibles.Length; i++) {
				if (collectibles[i] == obj) {
					remaining--;
					// Once the slot is nulled, the same object no longer matches, so it can't
					// count twice; getCompletion returns this array with collected entries as
					// null.
					collectibles[i] = null;
				}
			}
			
			// With no collectibles, remaining starts at 0 and the first check completes the objective.
			if (remaining == 0) {
				completed = true;
				complete();
			}
		}
	}
	
	public virtual string[] getAppearances ()
	{
		return appearances;
	}
	
	public virtual GameObject[] getCompletion ()
	{
		return collectibles;
	}
	
	public virtual bool isComplete ()
	{
		return completed;
	}
	
	public virtual void complete ()
	{
		foreach (var trigger in triggers) {
			trigger.SendMessage("trigger");
		}
	}

}
