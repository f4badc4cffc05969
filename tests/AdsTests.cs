/*
 * Checks that the ads manager follows level results. A pass and a fail each show one gameplay ad,
 * and none shows once RemoveAds is 1. A menu ad shows only when RemoveAds is 0. Disabling its
 * object leaves OnLevelPassed with no handlers.
 */
using UnityEngine;
using Xunit;

public class AdsTests : SceneTest
{
    [Fact]
    public void OneGameplayAdPerResultUnlessRemovedOrDisabled()
    {
        GameObject host = new GameObject("Ads");
        host.AddComponent<_AdsManager>();

        string output = Capture(() =>
        {
            _EventManager.OnLevelPassed.Invoke();
            _EventManager.OnLevelFailed.Invoke();
            PlayerPrefs.SetInt("RemoveAds", 1);
            _EventManager.OnLevelPassed.Invoke();
            _AdsManager.show_Menu_Ads();
            PlayerPrefs.SetInt("RemoveAds", 0);
            _AdsManager.show_Menu_Ads();
            host.SetActive(false);
        });

        Assert.Null(_EventManager.OnLevelPassed);
        Assert.Equal(2, Count(output, "*** GAMEPLAY AD SHOWN ***"));
        Assert.Equal(1, Count(output, "*** MENU ADS SHOWN ***"));
    }
}
