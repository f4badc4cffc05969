/*
 * Checks the vehicle selection menu: vehicles sliding between the Inner, Out Left and Out Right
 * markers, price text and buy panel following ownership, the two ends of the list, picking,
 * buying, and the short-of-coins warning. Each test waits one second wherever a slide must finish
 * before positions are compared.
 */
using UnityEngine;
using Xunit;

public class MenuTests : SceneTest
{
    /// <summary>
    /// World position of a named object, compared against the marker objects.
    /// </summary>
    static Vector3 At(string name) { return Named(name).transform.position; }

    [Fact]
    public void BrowsingSlidesTheVehiclesAndFollowsOwnership()
    {
        // Vehicle 0 starts owned, so it sits at Inner with "Owned" shown and no buy panel.
        PlayerSelection menu = Find<PlayerSelection>();
        Play("wait 1");
        Assert.Equal(At("Inner"), At("Vehicle 0"));
        Assert.Equal("Owned", menu.PriceText.text);
        Assert.False(menu.BuyPanel.activeSelf);

        // "next" plays the zoom sound, slides vehicle 0 to Out Left and vehicle 1 to Inner, and
        // shows price 500 in the current culture's currency format, the buy panel and InApp1, with
        // Play hidden.
        string output = Play("next", "wait 1");
        Assert.Contains("Sound: Zoom", output);
        Assert.Equal(At("Out Left"), At("Vehicle 0"));
        Assert.Equal(At("Inner"), At("Vehicle 1"));
        Assert.Equal(500.ToString("c"), menu.PriceText.text);
        Assert.False(menu.PlayButton.gameObject.activeSelf);
        Assert.True(menu.BuyPanel.activeSelf);
        Assert.Equal(0.77f, menu.Bar1.fillAmount);
        Assert.True(menu.InApp1.gameObject.activeSelf);
        Assert.Equal(1, _DataManager.Instance.CurrentCarNo);

        // "prev" slides vehicle 1 out to the right and brings the owned vehicle 0 back, restoring
        // Play.
        Play("prev", "wait 1");
        Assert.Equal(At("Out Right"), At("Vehicle 1"));
        Assert.Equal(At("Inner"), At("Vehicle 0"));
        Assert.Equal("Owned", menu.PriceText.text);
        Assert.True(menu.PlayButton.gameObject.activeSelf);
        Assert.False(menu.InApp1.gameObject.activeSelf);
        Assert.Equal(0, _DataManager.Instance.CurrentCarNo);
    }

    [Fact]
    public void PreviousOnTheFirstAndNextOnTheLastDoNothing()
    {
        PlayerSelection menu = Find<PlayerSelection>();
        // At either end of the list, a move prints no sound line and keeps the current vehicle: 0
        // at the start, 3 at the end.
        Assert.DoesNotContain("Sound", Play("prev"));
        Assert.Equal(0, _DataManager.Instance.CurrentCarNo);

        Play("next", "next", "next");
        Assert.DoesNotContain("Sound", Play("next", "wait 1"));
        Assert.Equal(3, _DataManager.Instance.CurrentCarNo);
        Assert.Equal(At("Inner"), At("Vehicle 3"));
        Assert.True(menu.InApp3.gameObject.activeSelf);
    }

    [Fact]
    public void PickingBringsInTheChosenVehicle()
    {
        PlayerSelection menu = Find<PlayerSelection>();
        // "pick 2" brings vehicle 2 in directly and sends both 0 and 3 to Out Left; its price is
        // 1000.
        Play("pick 2", "wait 1");
        Assert.Equal(At("Inner"), At("Vehicle 2"));
        Assert.Equal(At("Out Left"), At("Vehicle 0"));
        Assert.Equal(At("Out Left"), At("Vehicle 3"));
        Assert.Equal(1000.ToString("c"), menu.PriceText.text);
        Assert.Equal(2, _DataManager.Instance.CurrentCarNo);
    }

    [Fact]
    public void BuyingOwnsTheVehicleForGood()
    {
        // With 600 coins against a price of 500, the second "buy" charges nothing, leaving 100.
        _DataManager.Instance.Coins = 600;
        Play("pick 1", "buy", "buy");
        Assert.Equal(100, _DataManager.Instance.Coins);
        Assert.Equal("100", Find<PlayerSelection>().CoinsTxt.text);
        Assert.Equal("Owned", Find<PlayerSelection>().PriceText.text);

        // Reloading the menu keeps vehicle 1 owned, with Play shown.
        LoadMenu();
        Play("pick 1");
        Assert.Equal("Owned", Find<PlayerSelection>().PriceText.text);
        Assert.True(Find<PlayerSelection>().PlayButton.gameObject.activeSelf);
    }

    [Fact]
    public void ShortOfCoinsShowsTheWarningForOneSecond()
    {
        // One coin short: the warning appears, the vehicle stays unbought, coins stay at 499, and
        // the warning hides after a second.
        _DataManager.Instance.Coins = 499;
        PlayerSelection menu = Find<PlayerSelection>();
        Play("pick 1", "buy");
        Assert.True(menu.UnsufficientBalance.gameObject.activeSelf);
        Assert.False(menu.isBuy[1]);
        Assert.Equal(499, _DataManager.Instance.Coins);
        Play("wait 1");
        Assert.False(menu.UnsufficientBalance.gameObject.activeSelf);
    }
}
