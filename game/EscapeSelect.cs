/*
 * Pause menu. Cancel or Back toggles the canvas and freezes or resumes the game through
 * Time.timeScale. While the canvas is shown, up and down move a highlight over the texts, and
 * Submit sends run to the highlighted object. Timing uses real time and fixed lerp factors, so the
 * menu keeps working while timeScale is zero, when deltaTime is zero too.
 */
using UnityEngine;

[System.Serializable]
public class EscapeSelect : MonoBehaviour
{
	//Public components
	public GameObject[] elements;
	public Canvas canvas;
	public Color selectedClr;
	public Color unselectedClr;
	public int selectedSize;
	public int unselectedSize;
	public float timeOut;
	public bool deactivated;
	
	//Private components
	private UnityEngine.UI.Text[] texts;
	private int selected;
	private float lastSwap;
	
	public virtual void Awake ()
	{
		//Set array length
		texts = new UnityEngine.UI.Text[elements.Length];
		
		//Grab text components
		for(int i = 0; i < elements.Length; i++) 
			texts[i] = (UnityEngine.UI.Text)elements[i].GetComponent(typeof(UnityEngine.UI.Text));
	}

	public virtual void Update ()
	{
		if(Input.GetButtonDown("Cancel") || Input.GetButtonDown("Back"))
		{
			canvas.enabled = !canvas.enabled;
            deactivated = !deactivated;

			if(canvas.enabled)
				Time.timeScale = 0;
			else
				Time.timeScale = 1;
		}

        // A hidden canvas forces deactivated, which keeps the flag in step when ResumeGame hides
        // the canvas, so the next toggle enables both together.
        if (!canvas.enabled)
            deactivated = true;

		if(!deactivated)
		{
			Vector2 inputV = UniversalInput.getInput();
			// Vertical -1 moves to the next element and +1 to the previous one. A move needs
			// timeOut real seconds since the last move, and the selection stops at either end
			// instead of wrapping.
			if(inputV.y == -1 && Time.realtimeSinceStartup - lastSwap >= timeOut && selected < elements.Length - 1)
			{
				lastSwap = Time.realtimeSinceStartup;
				selected += 1;
			}
			else if(inputV.y == 1 && Time.realtimeSinceStartup - lastSwap >= timeOut && selected > 0)
			{
				lastSwap = Time.realtimeSinceStartup;
				selected -= 1;
			}
			
			if(Input.GetButtonDown("Submit"))		
				texts[selected].gameObject.SendMessage("run");
		
			for(int i = 0; i < elements.Length; i++)
			{
				if (i == selected)
				{
                    texts[i].color = Color.Lerp(texts[i].color, selectedClr, 0.25f);
					texts[i].fontSize = selectedSize;
				}
				else
				{
                    texts[i].color = Color.Lerp(texts[i].color, unselectedClr, 0.5f);
					texts[i].fontSize = unselectedSize;
				}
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
