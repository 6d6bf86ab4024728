/*
 * Persistent singleton that tracks the current level index and the saved unlock progress, loads
 * levels by index, and sends wins and losses to the result screens; the static methods reach it
 * through _this, which Awake sets.
 */
using System;

[Serializable]
public class LevelHandler : UnityEngine.MonoBehaviour
{
    [NonSerialized]
    public static LevelHandler _this;
    public string[] levels;
    public string lossScreen;
    public string winScreen;
    public int current;
    public int progress;

    public virtual void Awake()
    {
        _this = this;
        if (UnityEngine.PlayerPrefs.HasKey("progress"))
            progress = UnityEngine.PlayerPrefs.GetInt("progress");
        else
            progress = 0;

        // Surviving scene loads keeps current intact across the trip to the win or loss screen and
        // back.
        UnityEngine.Object.DontDestroyOnLoad(gameObject);
    }

    public static void load()
        => UnityEngine.Application.LoadLevel(_this.levels[_this.current]);

    public static void setCurrent(int curr)
    {
        if (_this != null)
            _this.current = curr;
    }

    public static int getProgress()
        => _this != null ? _this.progress : 0;

    public static void onWin()
    {
        if (_this != null)
        {
            // On the last level current is not advanced, so progress stays the same and only the
            // win screen loads.
            if ((_this.current + 1) < _this.levels.Length)
            {
                _this.current = (_this.current + 1);
                if (_this.current > _this.progress)
                {
                    // Progress stores the index of the level just won, e.g. winning level 2 makes
                    // current 3 and raises progress from 1 to 2.
                    UnityEngine.PlayerPrefs.SetInt("progress", (_this.current - 1));
                    _this.progress = (_this.current - 1);
                    UnityEngine.PlayerPrefs.Save();
                }
            }
            UnityEngine.Application.LoadLevel(_this.winScreen);
        }
        else
            UnityEngine.Application.LoadLevel(UnityEngine.Application.loadedLevel);
    }

    public static void onLoss()
    {
        if (_this != null)
            UnityEngine.Application.LoadLevel(_this.lossScreen);
        else
            UnityEngine.Application.LoadLevel(UnityEngine.Application.loadedLevel);
    }
}
