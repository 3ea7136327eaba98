/*
 * Tests the main-menu scene and its splash. Covered are first-run PlayerPrefs defaults, the coin
 * labels, opening and closing panels, and the rewarded videos of the ad stub, which always pay
 * out. Most tests call Open(1), which runs the splash for 3.1 s so the main menu has loaded. They
 * then check objects under Menu, PlayerPrefs and how often a message appears in the log.
 */
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
    /// <summary>
    /// One coin label per menu panel; all are expected to show the same saved coin count.
    /// </summary>
    static readonly string[] CoinLabels =
    {
        "Menu/MainMenu/CoinsText1", "Menu/WeaponSelection/CoinsText2", "Menu/LevelSelection/CoinsText3",
        "Menu/Shop/CoinsText4", "Menu/Setting/CoinsText5",
    };

    [Fact]
    public void SplashAddsTheAdManagerAndLoadsTheMainMenuOnce()
    {
        Open(0);
        Assert.True(WLSDKManager.Instance);
        // The main menu loads between 2.9 s and 3.1 s, only once in the next 5 s, and the ad
        // manager outlives the scene change.
        Engine.Run(2.9f);
        Assert.Equal("Splash", Engine.SceneName);
        Engine.Run(0.2f);
        Assert.Equal("MainMenu", Engine.SceneName);
        Engine.Run(5);
        Assert.Equal(1, Count("\"MainMenu\" loaded"));
        Assert.True(WLSDKManager.Instance);
    }

    [Fact]
    public void FirstRunWritesDefaultsAndARestartKeepsSavedValues()
    {
        Open(1);
        // A default of -1 in the reads shows the keys were written as 0 on the first run.
        Assert.Equal(0, PlayerPrefs.GetInt("PlayerCoins", -1));
        Assert.Equal(0, PlayerPrefs.GetInt("Mission", -1));
        Assert.Equal(0, PlayerPrefs.GetInt("GunId", -1));
        Assert.Equal(0, PlayerPrefs.GetInt("V3L", -1));
        Prefs(("PlayerCoins", 500), ("V3L", 1), ("V0L", 0), ("V2L1", 0));
        PlayerPrefs.Save();

        // A fresh engine reading the same PlayerPrefs file stands for a restart. PlayerCoins and
        // V3L keep their values, while V0L and V2L1, saved as 0, come back as 1.
        Engine.Reset();
        Open(1);
        Assert.Equal(500, PlayerPrefs.GetInt("PlayerCoins"));
        Assert.Equal(1, PlayerPrefs.GetInt("V3L"));
        Assert.Equal(1, PlayerPrefs.GetInt("V0L"));
        Assert.Equal(1, PlayerPrefs.GetInt("V2L1"));
    }

    [Fact]
    public void CoinLabelsFollowTheSavedCoinsAndTheFlagsPlaySoundsOnce()
    {
        Prefs(("PlayerCoins", 700));
        Open(1);
        Assert.All(CoinLabels, label => Assert.Equal("700", Text(label)));
        Prefs(("PlayerCoins", 900));
        // The flag makes every label catch up within one frame.
        MainUtill.RefreshAllTxt = true;
        Engine.Frame();
        Assert.All(CoinLabels, label => Assert.Equal("900", Text(label)));

        // The buy sound plays once for one raised flag.
        MainUtill.PlayBuySound = true;
        Engine.Run(0.1f);
        Assert.Equal(1, Count("Sound: buy"));
        Menu.OnBtnClickSound();
        Assert.Equal(1, Count("Sound: click"));
    }

    [Fact]
    public void MenuPanelsOpenAndClose()
    {
        Open(1);
        Menu.OnClickSetting();
        Menu.OnClickExit();
        Assert.True(Active("Menu/Setting") && Active("Menu/Exit"));
        Menu.DisableGameObject(Find("Menu/Setting"));
        Menu.ShowSettingPanel(Find("Menu/Exit"));
        Assert.False(Active("Menu/Setting"));
        // Closing the settings this way is expected to show one native interstitial.
        Assert.Equal(1, Count("native interstitial"));

        Menu.OnClickShop();
        // The shop opens between 3 s and 3.2 s after the click, but at once when opened from the
        // vehicle.
        Engine.Run(3f);
        Assert.False(Active("Menu/Shop"));
        Engine.Run(0.2f);
        Assert.True(Active("Menu/Shop"));
        Menu.OnExitShop();
        Assert.False(Active("Menu/Shop"));
        Menu.ShowShopFromVehicle();
        Assert.True(Active("Menu/Shop"));

        // The second pending target replaces the first.
        Menu.DisableGameObject(Find("Menu/Exit"));
        // Exit is requested 1 s after Setting; it is still hidden at 3.4 s and shown by 4.6 s,
        // while Setting never appears.
        Menu.EnableGameObject(Find("Menu/Setting"));
        Engine.Run(1);
        Menu.EnableGameObject(Find("Menu/Exit"));
        Engine.Run(2.4f);
        Assert.False(Active("Menu/Exit"));
        Engine.Run(1.2f);
        Assert.True(Active("Menu/Exit"));
        Assert.False(Active("Menu/Setting"));

        Menu.OnClickYes();
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void UnlockAllMapsForAVideoHidesTheChapterLockAndTheOffer()
    {
        // With "Mission" 8 the unlock-all offer is shown. Its video sets "Mission" to 10, removes
        // the chapter lock, logs the message once and hides the offer.
        Prefs(("Mission", 8));
        Open(1);
        Menu.IsShowUnLockAllMap();
        Assert.True(Active("Menu/MainMenu/ALLLevelsADD"));
        Program.Click("Menu/MainMenu/ALLLevelsADD");
        Assert.Equal(10, PlayerPrefs.GetInt("Mission"));
        Assert.False(Active("Menu/MainMenu/Chapter2/Lock"));
        Assert.Equal(1, Count("恭喜您已解锁所有地图!"));
        Menu.IsShowUnLockAllMap();
        Assert.False(Active("Menu/MainMenu/ALLLevelsADD"));
    }

    [Fact]
    public void RewardVideoAddsTwoHundredCoins()
    {
        // 350 saved coins plus the video's 200 gives 550, on every label.
        Prefs(("PlayerCoins", 350));
        Open(1);
        Program.Click("Menu/MainMenu/rewardbtn");
        Assert.Equal(1, Count("rewarded video ShopCoin_200"));
        Assert.Equal(550, PlayerPrefs.GetInt("PlayerCoins"));
        Assert.All(CoinLabels, label => Assert.Equal("550", Text(label)));
    }

    [Fact]
    public void NextFlagOpensTheWeaponSelectionOnce()
    {
        // The flag is consumed on opening, so it reads 0 afterwards.
        Prefs(("Next", 1));
        Open(1);
        Assert.False(Active("Menu/MainMenu"));
        Assert.True(Active("Menu/WeaponSelection"));
        Assert.Equal(0, PlayerPrefs.GetInt("Next"));
    }

    [Theory]
    [InlineData(4, true)]
    [InlineData(5, false)]
    public void ChapterLockShowsBelowMissionFive(int mission, bool locked)
    {
        // Mission 4 still shows the chapter lock; mission 5 hides it.
        Prefs(("Mission", mission));
        Open(1);
        Assert.Equal(locked, Active("Menu/MainMenu/Chapter2/Lock"));
    }
}
