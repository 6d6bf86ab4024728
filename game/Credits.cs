/*
 * Fades the credit texts in while active and out while deactivated. On Back it reactivates main
 * through its setActive message and deactivates itself.
 */
using UnityEngine;

[System.Serializable]
public class Credits : MonoBehaviour
{
	public GameObject main;
	public UnityEngine.UI.Text[] texts;
	public bool deactivated;

	public virtual void Update()
	{
		if (deactivated)
		{
            foreach (UnityEngine.UI.Text text in texts)
			{
				// A factor of deltaTime * 10 closes about a sixth of the remaining gap per frame
				// at 60 fps, so alpha eases toward its target without quite reaching it.
				float a = Mathf.Lerp(text.color.a, 0, Time.deltaTime * 10);
				Color c = text.color;
				c.a = a;
				text.color = c;
			}
		}
		else
		{
            foreach (UnityEngine.UI.Text text in texts)
			{
				float a = Mathf.Lerp(text.color.a, 1, Time.deltaTime * 10);
				Color c = text.color;
				c.a = a;
				text.color = c;
			}

			if (Input.GetButtonDown("Back"))
			{
				main.SendMessage("setActive", true);
				deactivated = true;
			} 
		}
	}

	public virtual void setActive(bool @bool)
	{
		deactivated = !@bool;
	}

	public virtual void Main()
	{
	}
}
