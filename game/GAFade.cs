/*
 * Fades the sprite in and switches to fading out once alpha reaches 0.9, since the lerp never hits
 * 1. When alpha falls to 0.05 it loads the level through LevelHandler.
 */
using UnityEngine;

[System.Serializable]
public class GAFade : MonoBehaviour
{
	public SpriteRenderer sprite;
	public bool fadeOut;
	
	public virtual void Update()
	{
		float a = Mathf.Lerp(sprite.color.a, fadeOut? 0 : 1, Time.deltaTime * 2);
		Color temp = sprite.color;
		temp.a = a;
		sprite.color = temp;
		if (sprite.color.a >= 0.9f)
			fadeOut = true;
		if (fadeOut && sprite.color.a <= 0.05f)
			LevelHandler.load();

	}

	public virtual void Main()
	{
	}
}
