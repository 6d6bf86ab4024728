/*
 * Loads the level through LevelHandler as soon as any key is held.
 */
using System;
using UnityEngine;

[Serializable]
public class StartLevel : MonoBehaviour
{
	
	public virtual void Update ()
	{
		if(Input.anyKey) {
			LevelHandler.load();
		}
	}

}
