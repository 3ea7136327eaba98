/*
 * Drives the shop screen and checks saved preferences and on-screen coin labels after each reward
 * or purchase. Each test seeds preferences, calls Open(1) and shows the shop through OpenShop,
 * then clicks buttons by hierarchy path and reads PlayerPrefs back.
 */
using UnityEngine;
using Xunit;

public class ShopTests : GameTest
{
    const string Coins = "Menu/Shop/CoinStore/", Store = "Menu/Shop/WeaponStore/";

    void OpenShop(params (string key, int value)[] values)
    {
        Prefs(values);
        Open(1);
        Menu.ShowShopFromVehicle();
    }

    [Theory]
    [InlineData(0)]
    [InlineData(1)]
    [InlineData(2)]
    [InlineData(3)]
    public void CoinStoreGivesEachTierFromItsLevel(int mission)
    {
        OpenShop(("Mission", mission));
        // level starts at 1 and rises once per tier, so 500 opens at mission 1, 1000 at 2 and 2000
        // at 3; mission 2 earns 500+1000=1500, and the 2000 click pays nothing while its lock
        // image shows.
        int expected = 0, level = 1;
        foreach (int tier in new[] { 500, 1000, 2000 })
        {
            Assert.Equal(mission < level, Active(Coins + "ShopCoin_" + tier + "/LockImg"));
            Program.Click(Coins + "ShopCoin_" + tier + "/WatchVideoGetCoinBtn");
            if (mission >= level++) expected += tier;
            Assert.Equal(expected, PlayerPrefs.GetInt("PlayerCoins"));
        }
        // The 200 offer has no lock check here, so it pays at every mission, including 0.
        Program.Click(Coins + "ShopCoin_200/WatchVideoGetCoinBtn");
        Assert.Equal(expected + 200, PlayerPrefs.GetInt("PlayerCoins"));
        Assert.Equal((expected + 200).ToString(), Text("Menu/Shop/CoinsText4"));
        Assert.Equal(1, Count("恭喜您已获得200金币!"));
        // The shop label updates on the click, but the main menu label is checked only after a
        // frame.
        Engine.Frame();
        Assert.Equal((expected + 200).ToString(), Text("Menu/MainMenu/CoinsText1"));
    }

    [Fact]
    public void WeaponStoreSellsItsOffersAndShowsWhatIsOwned()
    {
        // 42000 coins cover the weapons offer and then the everything offer exactly; with Mission
        // 9 only the levels offer starts with its lock shown.
        OpenShop(("PlayerCoins", 42000), ("Mission", 9));
        Assert.True(Active(Store + "Unlock Levels/UnLock"));
        Assert.False(Active(Store + "Unlock Weaons/UnLock") || Active(Store + "Unlock Everything/UnLock"));
        Program.Click(Store + "Unlock Weaons/GetBtn");
        Assert.Equal(22000, PlayerPrefs.GetInt("PlayerCoins"));
        for (int i = 0; i < 7; i++) Assert.Equal(1, PlayerPrefs.GetInt("V" + i + "L"));
        Assert.Equal(9, PlayerPrefs.GetInt("Mission"));
        Assert.Equal("22000", Text("Menu/Shop/CoinsText4"));
        Assert.True(Active(Store + "Unlock Weaons/UnLock") && Active(Store + "Unlock Everything/UnLock"));

        // Unlocking everything spends the remaining 22000 and raises Mission from 9 to 10.
        Program.Click(Store + "Unlock Everything/GetBtn");
        Assert.Equal(0, PlayerPrefs.GetInt("PlayerCoins"));
        Assert.Equal(10, PlayerPrefs.GetInt("Mission"));
        Assert.Equal("0", Text("Menu/Shop/CoinsText4"));

        // With the weapons offer already taken and no coins left, clicking it again opens tipPanel
        // and spends nothing.
        Program.Click(Store + "Unlock Weaons/GetBtn");
        Assert.True(Active(Store + "tipPanel"));
        Assert.Equal(0, PlayerPrefs.GetInt("PlayerCoins"));
    }

    [Fact]
    public void LevelsOfferUnlocksEveryMissionForAVideo()
    {
        // No preferences are seeded: the levels offer needs no coins and logs one rewarded-video
        // message.
        OpenShop();
        Program.Click(Store + "Unlock Levels/GetBtn");
        Assert.Equal(10, PlayerPrefs.GetInt("Mission"));
        Assert.Equal(1, Count("rewarded video UnLock_Map"));
    }
}
