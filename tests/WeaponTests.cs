/*
 * Exercises the weapon selection panel through its VehicalSelection component: browsing guns left
 * and right, buying guns and skins with coins or a video, and leaving with Next or Back. Each test
 * seeds preferences before the panel is shown, since the panel reads them when opened. As the
 * assertions read them, V{gun}L marks an owned gun and V{gun}L2 and V{gun}L3 its second and third
 * skins. Stat bars animate over frames, so some checks advance the engine first.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class WeaponTests : GameTest
{
    const string Screen = "Menu/WeaponSelection/";
    /// <summary>
    /// Expression-bodied, so every access looks the component up again by path.
    /// </summary>
    static VehicalSelection Weapons => Get<VehicalSelection>("Menu/WeaponSelection");

    void OpenWeapons(params (string key, int value)[] values)
    {
        Prefs(values);
        Open(1);
        ShowPanel("Menu/WeaponSelection");
    }

    /// <summary>
    /// Name of the texture currently on the gun's material, which the skin thumbnails swap.
    /// </summary>
    static string Texture(int gun) => Weapons.weaponMats[gun].mainTexture.name;

    [Fact]
    public void BrowsingShowsOneGunWithItsLockPriceSkinsAndStats()
    {
        // Gun 2 and its second skin are owned, so moving onto it later hides both the gun lock and
        // skinLock1.
        OpenWeapons(("V2L", 1), ("V2L2", 1));
        Weapons.OnClickLeft();
        Assert.True(Active(Screen + "Guns/Gun0"));
        Assert.Equal("0", Text(Screen + "priceTxt"));

        Weapons.OnClickRight();
        Assert.False(Active(Screen + "Guns/Gun0"));
        Assert.True(Active(Screen + "Guns/Gun1"));
        Assert.True(Active(Screen + "Lock") && Active(Screen + "buyImage") && Active(Screen + "skinLock1"));
        Assert.Equal("2000", Text(Screen + "priceTxt"));
        Assert.Equal("Gun1Image2", Get<Image>(Screen + "WeaponPlace2").sprite.name);

        Weapons.OnClickRight();
        Assert.False(Active(Screen + "Lock") || Active(Screen + "skinLock1"));
        Assert.True(Active(Screen + "skinLock2"));

        // Six more right presses from Gun2 reach Gun6, priced 12000.
        for (int i = 0; i < 6; i++) Weapons.OnClickRight();
        Assert.True(Active(Screen + "Guns/Gun6"));
        Assert.Equal("12000", Text(Screen + "priceTxt"));

        // The bar drops 0.01 in one frame, then after two seconds settles near 0.9 for speed and
        // 0.8 for acceleration on Gun6.
        float speed = Get<Image>(Screen + "Speed").fillAmount;
        Engine.Frame();
        Assert.Equal(speed - 0.01f, Get<Image>(Screen + "Speed").fillAmount, 3);
        Engine.Run(2);
        Assert.InRange(Get<Image>(Screen + "Speed").fillAmount, 0.9f, 0.915f);
        Assert.InRange(Get<Image>(Screen + "Acceleration").fillAmount, 0.8f, 0.815f);
    }

    [Fact]
    public void BuyingAGunTakesAnExactBalanceAndRefusesAShortOne()
    {
        // 2000 coins exactly match Gun1's price, so buying it leaves 0; the buy sound is logged
        // only after a frame.
        OpenWeapons(("PlayerCoins", 2000));
        Weapons.OnClickRight();
        Program.Click(Screen + "UnlockBtn");
        Assert.Equal(0, PlayerPrefs.GetInt("PlayerCoins"));
        Assert.Equal(1, PlayerPrefs.GetInt("V1L"));
        Assert.False(Active(Screen + "Lock"));
        Engine.Frame();
        Assert.Equal(1, Count("Sound: buy"));

        // Gun2 with 0 coins: the purchase is refused, the insufficent panel shows and Guns is
        // hidden.
        Weapons.OnClickRight();
        Program.Click(Screen + "UnlockBtn");
        Assert.Equal(0, PlayerPrefs.GetInt("PlayerCoins"));
        Assert.Equal(0, PlayerPrefs.GetInt("V2L"));
        Assert.True(Active(Screen + "insufficent"));
        Assert.False(Active(Screen + "Guns"));
    }

    [Fact]
    public void SkinsArePreviewedBoughtOrUnlockedForAVideo()
    {
        // 12000 coins exactly match the second skin of Gun0, which is bought below.
        OpenWeapons(("PlayerCoins", 12000), ("V1L", 1), ("V1L2", 1));
        Weapons.ClickSecondImage();
        // Switching guns after selecting a skin thumbnail hides SkinBuyBtn again.
        Weapons.OnClickRight();
        Assert.False(Active(Screen + "SkinBuyBtn"));
        Weapons.OnClickLeft();
        Weapons.ClickSecondImage();
        Assert.Equal("Gun0Texture1", Texture(0));
        Assert.Equal("12000", Text(Screen + "priceTxt"));
        Assert.True(Active(Screen + "SkinBuyBtn"));
        Program.Click(Screen + "SkinBuyBtn");
        Assert.Equal(0, PlayerPrefs.GetInt("PlayerCoins"));
        Assert.Equal(1, PlayerPrefs.GetInt("V0L2"));
        Assert.False(Active(Screen + "skinLock1"));

        // The third skin costs 20000, so with 0 coins BuySkin2 is refused; the video listener then
        // grants V0L3 without spending coins.
        Weapons.ClickThirdImage();
        Assert.Equal("Gun0Texture2", Texture(0));
        Assert.Equal("20000", Text(Screen + "priceTxt"));
        Weapons.BuySkin2();
        Assert.Equal(0, PlayerPrefs.GetInt("V0L3"));
        Assert.True(Active(Screen + "insufficent"));
        Weapons.WatchVideoGetSkinBtnListener();
        Assert.Equal(1, PlayerPrefs.GetInt("V0L3"));
        Assert.Equal(0, PlayerPrefs.GetInt("PlayerCoins"));

        Weapons.ClickFirstImage();
        Assert.Equal("Gun0Texture0", Texture(0));
    }

    [Fact]
    public void SkinThumbnailsOfALockedGunOnlyToast()
    {
        // With nothing seeded Gun1 is locked, so each skin thumbnail click only logs the toast,
        // leaving texture 0 and price 2000.
        OpenWeapons();
        Weapons.OnClickRight();
        Weapons.ClickSecondImage();
        Weapons.ClickThirdImage();
        Assert.Equal(2, Count("解锁枪支后才能解锁皮肤!"));
        Assert.Equal("Gun1Texture0", Texture(1));
        Assert.Equal("2000", Text(Screen + "priceTxt"));
    }

    [Fact]
    public void NextSavesTheGunAndBackReturnsToTheMenu()
    {
        OpenWeapons();
        Weapons.OnClickRight();
        // Next stores the index in both VS and GunId and shows the loading screen; level selection
        // appears between 3.1 and 3.3 seconds.
        Weapons.OnClickNext();
        Assert.Equal(1, PlayerPrefs.GetInt("VS"));
        Assert.Equal(1, PlayerPrefs.GetInt("GunId"));
        Assert.True(Active("Menu/AnimatedLoadingScene"));
        Assert.False(Active("Menu/WeaponSelection"));
        Engine.Run(3.1f);
        Assert.False(Active("Menu/LevelSelection"));
        Engine.Run(0.2f);
        Assert.True(Active("Menu/LevelSelection"));

        // Level selection is hidden and the weapon panel shown again by hand before testing Back.
        Menu.DisableGameObject(Find("Menu/LevelSelection"));
        ShowPanel("Menu/WeaponSelection");
        // Back logs one interstitial request and hides every gun object; the main menu is active
        // after 3.3 seconds.
        Weapons.OnClickBack();
        Assert.Equal(1, Count("native interstitial"));
        Assert.All(Weapons.Busues, gun => Assert.False(gun.activeSelf));
        Engine.Run(3.3f);
        Assert.True(Active("Menu/MainMenu"));
    }
}
