using UnityEngine;
/// <summary>
/// The player's progress, kept in PlayerPrefs so that it outlives a run.
/// </summary>
public class PlayerPrefsManager
{
    private static PlayerPrefsManager instance;

    public static PlayerPrefsManager Instance()
    {
        if (instance == null) instance = new PlayerPrefsManager();
        return instance;
    }
    /// <summary>
    /// 金币
    /// </summary>
    public int PlayerCoin
    {
        get { return PlayerPrefs.GetInt("PlayerCoin", 0); }
        set { PlayerPrefs.SetInt("PlayerCoin", value); }
    }
    /// <summary>
    /// The highest unlocked level.
    /// </summary>
    public int CurrentLevel
    {
        get { return PlayerPrefs.GetInt("CurrentLevel", 1); }
        set { PlayerPrefs.SetInt("CurrentLevel", value); }
    }
    /// <summary>
    /// The last passed level.
    /// </summary>
    public int PassedLevel
    {
        get { return PlayerPrefs.GetInt("PassedLevel", 0); }
        set { PlayerPrefs.SetInt("PassedLevel", value); }
    }
}
