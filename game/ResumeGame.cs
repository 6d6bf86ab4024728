/*
 * Hides the pause canvas and sets timeScale back to 1, undoing the pause.
 */
using UnityEngine;

[System.Serializable]
public class ResumeGame : MonoBehaviour
{
    public Canvas canvas;

	public virtual void run()
	{
        canvas.enabled = false;
		Time.timeScale = 1;
	}

	public virtual void Main()
	{
	}
}
