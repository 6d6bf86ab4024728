/*
 * Level list that scrolls with the selection and marks entries beyond LevelHandler.getProgress()
 * as locked. Up and down move the highlight, and Submit runs only an unlocked entry. Back
 * reactivates main and deactivates this list, whose texts then fade out. Text colours dim with
 * distance from the selection.
 */
using UnityEngine;

[System.Serializable]
public class SelectLevel : MonoBehaviour
{
	//Public components
	public GameObject main;
	public GameObject[] elements;
	public Color selectedClr;
	public Color unselectedClr;
	public Color lockedClr;
	public Color lockedHalf;
	public Color halfFadedClr;
	public Color fadedClr;
	public int selectedSize;
	public int unselectedSize;
	public float timeOut;
	public bool deactivated;
	public float scrollspace;
	
	//Private components
	private UnityEngine.UI.Text[] texts;
	/// <summary>
	/// Index into elements and texts, kept between 0 and elements.Length - 1 by the move checks.
	/// </summary>
	public int selected;
	private float lastSwap;
	
	private RectTransform rectTrans;
	/// <summary>
	/// Base vertical offsets of this RectTransform, captured in Awake; scrolling is measured from
	/// them.
	/// </summary>
	private float offMax;
	private float offMin;
	
	public virtual void Awake ()
	{
		//Set array length
		texts = new UnityEngine.UI.Text[elements.Length];
		
		//Grab text components
		for(int i = 0; i < elements.Length; i++) 
			texts[i] = (UnityEngine.UI.Text)elements[i].GetComponent(typeof(UnityEngine.UI.Text));
		
		rectTrans = (RectTransform)gameObject.GetComponent(typeof(RectTransform));
		offMax = rectTrans.offsetMax.y;
		offMin = rectTrans.offsetMin.y;
	}

	public virtual void Update ()
	{
        if (!deactivated)
		{
			Vector2 inputV = UniversalInput.getInput();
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
			
			// Entry i counts as unlocked when i <= getProgress(), so with progress 2 the first
			// three entries can be started.
			if (Input.GetButtonDown("Submit") && selected <= LevelHandler.getProgress())	
				texts[selected].gameObject.SendMessage("run");
			if (Input.GetButtonDown("Back"))
			{
				main.SendMessage("setActive", true);
				deactivated = true;
			}
		
			// Both edges ease toward base + scrollspace * selected, so the panel moves without
			// resizing. For example, scrollspace 40 with selected 3 shifts it by 120.
			float max = Mathf.Lerp(rectTrans.offsetMax.y, offMax + scrollspace * selected, Time.deltaTime * 10);
			Vector2 rectMax = rectTrans.offsetMax;
			rectMax.y = max;
			rectTrans.offsetMax = rectMax;
			
			float min = Mathf.Lerp(rectTrans.offsetMin.y, offMin + scrollspace * selected, Time.deltaTime * 10);
			Vector2 rectMin = rectTrans.offsetMin;
			rectMin.y = min;
			rectTrans.offsetMin = rectMin;
			
			for(int i = 0; i < elements.Length; i++)
			{
				if (i == selected)
				{
					texts[i].color = Color.Lerp(texts[i].color, (i <= LevelHandler.getProgress()) ? selectedClr : lockedClr, Time.deltaTime * 5);
					texts[i].fontSize = selectedSize;
				}
				else
				{
					texts[i].fontSize = unselectedSize;
					// Entries one away get unselectedClr, and two away get halfFadedClr, or
					// lockedClr and lockedHalf when locked. Anything farther fades to fadedClr
					// whether locked or not.
					if(Mathf.Abs(i - selected) == 1)
						texts[i].color = Color.Lerp(texts[i].color, (i <= LevelHandler.getProgress())? unselectedClr : lockedClr, Time.deltaTime * 10);
					else if(Mathf.Abs(i - selected) == 2)
						texts[i].color = Color.Lerp(texts[i].color, (i <= LevelHandler.getProgress())? halfFadedClr : lockedHalf, Time.deltaTime * 10);
					else
						texts[i].color = Color.Lerp(texts[i].color, fadedClr, Time.deltaTime * 20);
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
