/*
 * Decides whether ads may show from a saved "RemoveAds" preference and, while this component is
 * enabled, logs a gameplay-ad message each time a level is failed or passed.
 */
using UnityEngine;

public class _AdsManager : MonoBehaviour
{
    bool _showAds;
    public static bool mShowAds
    {
        // Any stored value except 1, including the default 0 when the key is absent, means ads
        // show.
        get { return PlayerPrefs.GetInt("RemoveAds", 0) == 1 ? false : true; }
        set { if (!value) PlayerPrefs.SetInt("RemoveAds", 1); else PlayerPrefs.SetInt("RemoveAds", 0); }
    }

    private void OnEnable()
    {
        _EventManager.OnLevelFailed += Show_Gameplay_Ads;
        _EventManager.OnLevelPassed += Show_Gameplay_Ads;
    }

    private void OnDisable()
    {
        // Unsubscribing mirrors OnEnable so a disabled component stops reacting to level events.
        _EventManager.OnLevelFailed -= Show_Gameplay_Ads;
        _EventManager.OnLevelPassed -= Show_Gameplay_Ads;
    }

    public static void Show_Gameplay_Ads()
    {
        if (mShowAds)
        {
            Debug.Log("*** GAMEPLAY AD SHOWN ***");
        }
    }

    public static void show_Menu_Ads()
    {
        if (mShowAds)
        {
            Debug.Log("*** MENU ADS SHOWN ***");
        }
    }
}
