using UnityEngine;
/// <summary>
/// Writes the player to a PlayerPrefs slot and reads it back.
/// </summary>
public static class 存档类
{
    public static void 存档(string 存档名)
    {
        PlayerPrefs.SetString(存档名, JsonUtility.ToJson(单例模式<玩家>.单例));
        PlayerPrefs.Save();
    }

    /// <summary>
    /// An empty slot starts a new game.
    /// </summary>
    public static void 读档(string 存档名)
    {
        单例模式<玩家>.单例 = PlayerPrefs.HasKey(存档名) ? JsonUtility.FromJson<玩家>(PlayerPrefs.GetString(存档名)) : new 玩家();
    }
}
