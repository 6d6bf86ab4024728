/*
 * Loads the Menu scene and sets timeScale back to 1, undoing a pause.
 */
using UnityEngine;

[System.Serializable]
public class ExitToMenu : MonoBehaviour
{
	public virtual void run()
	{
		Application.LoadLevel("Menu");
		Time.timeScale = 1;
	}

	public virtual void Main()
	{
	}
}
