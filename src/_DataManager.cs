/*
 * A single instance, made on first use, reads and writes each value straight through PlayerPrefs
 * on every access and keeps no copy of its own. A key that was never set reads as 0.
 */
using UnityEngine;

/// <summary>
/// Keeps the player's progress in PlayerPrefs, so it outlives a scene load.
/// </summary>
public class _DataManager
{
    static _DataManager instance;
    public static _DataManager Instance
    {
        get { return instance ?? (instance = new _DataManager()); }
    }

    public int Coins { get { return PlayerPrefs.GetInt("Coins"); } set { PlayerPrefs.SetInt("Coins", value); } }
    public int CurrentLevelNo { get { return PlayerPrefs.GetInt("CurrentLevelNo"); } set { PlayerPrefs.SetInt("CurrentLevelNo", value); } }
    public int CurrentCarNo { get { return PlayerPrefs.GetInt("CurrentCarNo"); } set { PlayerPrefs.SetInt("CurrentCarNo", value); } }
    public int LevelsUnlocked { get { return PlayerPrefs.GetInt("LevelsUnlocked"); } set { PlayerPrefs.SetInt("LevelsUnlocked", value); } }
    public int RateUs { get { return PlayerPrefs.GetInt("RateUs"); } set { PlayerPrefs.SetInt("RateUs", value); } }
    public int CurrentNo { get { return PlayerPrefs.GetInt("CurrentNo"); } set { PlayerPrefs.SetInt("CurrentNo", value); } }
    public int HighScore { get { return PlayerPrefs.GetInt("HighScore"); } set { PlayerPrefs.SetInt("HighScore", value); } }
    public int loadNo { get { return PlayerPrefs.GetInt("loadNo"); } set { PlayerPrefs.SetInt("loadNo", value); } }

    /// <summary>
    /// The owned vehicles, stored as one "1" or "0" each; empty until stored.
    /// </summary>
    public bool[] currentPlayer
    {
        // Each character becomes one flag, and only '1' gives true: "1001" gives {true, false,
        // false, true}.
        get { return System.Array.ConvertAll(PlayerPrefs.GetString("currentPlayer").ToCharArray(), c => c == '1'); }
        // Writes the flags back as one string, so {true, false, true} becomes "101" and the
        // array's length is kept.
        set { PlayerPrefs.SetString("currentPlayer", string.Concat(System.Array.ConvertAll(value, owned => owned ? "1" : "0"))); }
    }
}
