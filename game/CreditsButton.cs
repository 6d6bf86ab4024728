/*
 * Component whose Start, Update and Main methods are all empty.
 */
using UnityEngine;

[System.Serializable]
public class CreditsButton : MonoBehaviour
{
	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}

	public virtual void Main()
	{
	}
}
