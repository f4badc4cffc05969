/*
 * Checks store purchases: ad removal takes effect only when InAppBilling reports payment, and
 * vehicles granted through the store stay owned after the menu reloads.
 */
using UnityEngine;
using Xunit;

public class PurchaseTests : SceneTest
{
    [Fact]
    public void RemoveAdsTakesEffectOnlyWhenTheStoreSaysPaid()
    {
        // With Paid false, as SceneTest sets it, "removeads" prints a refusal and ads stay on with
        // their buttons shown.
        Assert.Contains("refused", Play("play", "removeads"));
        Assert.True(_AdsManager.mShowAds);
        Assert.True(_UIController.Instance.levelPassed_panel._removeAds.gameObject.activeSelf);

        // A paid purchase of another product leaves ads on.
        InAppBilling.Paid = true;
        InAppBilling.BuyProduct("com.zalterel.coins");
        Assert.True(_AdsManager.mShowAds);
        Assert.True(_UIController.Instance.gameOver_panel._removeAds.gameObject.activeSelf);

        // A paid "removeads" stores RemoveAds as 1 and hides both remove-ads buttons.
        Play("removeads");
        Assert.Equal(1, PlayerPrefs.GetInt("RemoveAds"));
        Assert.False(_UIController.Instance.levelPassed_panel._removeAds.gameObject.activeSelf);
        Assert.False(_UIController.Instance.gameOver_panel._removeAds.gameObject.activeSelf);
    }

    [Fact]
    public void StoreGrantedVehiclesStayOwnedAfterTheMenuLoads()
    {
        // PurchaseCar grants the picked vehicle without spending coins, which stay at 0.
        Play("pick 2");
        Find<PlayerSelection>().PurchaseCar();
        LoadMenu();
        Play("pick 2");
        Assert.Equal("Owned", Find<PlayerSelection>().PriceText.text);
        Assert.Equal(0, _DataManager.Instance.Coins);

        // PurchaseAllCars also covers vehicle 3, shown as owned with Play visible.
        Find<PlayerSelection>().PurchaseAllCars();
        LoadMenu();
        Play("pick 3");
        Assert.Equal("Owned", Find<PlayerSelection>().PriceText.text);
        Assert.True(Find<PlayerSelection>().PlayButton.gameObject.activeSelf);
    }
}
