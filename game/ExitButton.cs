/*
 * Quits the application when a menu sends it the run message.
 */
using UnityEngine;

[System.Serializable]
public class ExitButton : MonoBehaviour
{
	public virtual void run()
	{
		Application.Quit();
	}

	public virtual void Main()
	{
	}
}
