using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class AdsTests
{
    [Fact]
    public void OneGameplayAdPerResultUnlessRemovedOrDisabled()
    {
        PlayerPrefs.DeleteAll();
        GameObject host = new GameObject("Ads");
        host.AddComponent<_AdsManager>();
        System.IO.StringWriter output = new System.IO.StringWriter();
        System.Console.SetOut(output);

        _EventManager.OnLevelPassed.Invoke();
        _EventManager.OnLevelFailed.Invoke();
        PlayerPrefs.SetInt("RemoveAds", 1);
        _EventManager.OnLevelPassed.Invoke();
        _AdsManager.show_Menu_Ads();
        PlayerPrefs.SetInt("RemoveAds", 0);
        _AdsManager.show_Menu_Ads();
        host.SetActive(false);

        Assert.Null(_EventManager.OnLevelPassed);
        Assert.Equal(2, output.ToString().Split("*** GAMEPLAY AD SHOWN ***").Length - 1);
        Assert.Equal(1, output.ToString().Split("*** MENU ADS SHOWN ***").Length - 1);
    }
}
