/*
 * On run, deactivates the main object and activates the swap object through their setActive
 * messages.
 */
using UnityEngine;

[System.Serializable]
public class MenuSwapButton : MonoBehaviour
{
	public GameObject main;
	public GameObject swap;
	
	public virtual void run()
	{
		main.SendMessage("setActive", false);
		swap.SendMessage("setActive", true);
	}
	
	public virtual void Main()
	{
	}
}
