// Stand-ins for the outside services: the ad service (AdsManager, AdsCounter), the leaderboard
// (GoogleGameCenter) and Firebase.Analytics. Each prints what it would do.
using UnityEngine;

public enum eGameStates { MAINMENU, INCENTIVE }

public static class AdsManager
{
    public static void ShowGameStateAd(eGameStates state)
    {
        Debug.Log("Ad shown: " + state);
    }
}

public class AdsCounter
{
    public static AdsCounter instance = new AdsCounter();

    public void ShowAds()
    {
        Debug.Log("Ad shown: counter");
    }
}

public class GoogleGameCenter
{
    public static GoogleGameCenter Instance = new GoogleGameCenter();

    public void OnGPSSubmitScoreClicked(int score)
    {
        Debug.Log("Leaderboard score submitted: " + score);
    }
}

namespace Firebase.Analytics
{
    // Only here so that the scripts' using directive resolves; nothing calls it.
    public static class FirebaseAnalytics
    {
    }
}
