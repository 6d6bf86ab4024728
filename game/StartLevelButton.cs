/*
 * On run, makes level the current level in LevelHandler and loads it.
 */
using UnityEngine;

[System.Serializable]
public class StartLevelButton : MonoBehaviour
{
    public int level;
	public virtual void run()
	{
        LevelHandler.setCurrent(level);
        LevelHandler.load();
	}

	public virtual void Main()
	{
	}
}
