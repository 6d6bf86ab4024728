/*
 * Menu list. While active, up and down move a highlight over the texts, and Submit sends run to
 * the highlighted object. While deactivated, every text fades to transparent. setActive, reached
 * through SendMessage from the swap buttons and from Credits and SelectLevel on Back, switches the
 * list on or off.
 */
using UnityEngine;

[System.Serializable]
public class Select : MonoBehaviour
{
	//Public components
	public GameObject[] elements;
	public Color selectedClr;
	public Color unselectedClr;
	public int selectedSize;
	public int unselectedSize;
	public float timeOut;
	public bool deactivated;
	public RectTransform mainPanel;
	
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
		if(!deactivated)
		{
			Vector2 inputV = UniversalInput.getInput();
			// Vertical -1 steps to the next element. A step needs timeOut seconds of real time
			// since the previous one, so a held stick moves one entry per timeOut and stops at
			// either end.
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
					texts[i].color = Color.Lerp(texts[i].color, selectedClr, Time.deltaTime * 5);
					texts[i].fontSize = selectedSize;
				}
				else
				{
					texts[i].color = Color.Lerp(texts[i].color, unselectedClr, Time.deltaTime * 10);
					texts[i].fontSize = unselectedSize;
				}
			}
		}
		else
		{
			for(int i = 0; i < elements.Length; i++)
			{
				float a = Mathf.Lerp(texts[i].color.a, 0, Time.deltaTime * 10);
				Color c = texts[i].color;
				c.a = a;
				texts[i].color = c;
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
