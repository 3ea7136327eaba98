/*
 * Tests the level-selection screen of the main menu. OpenLevels writes the given prefs and opens
 * the MainMenu scene. It then shows LevelSelection the way a menu button does and lets 0.2 s pass
 * before any check.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests : GameTest
{
    const string Screen = "Menu/LevelSelection/";
    static LevelSelection Levels => Get<LevelSelection>("Menu/LevelSelection");
    /// <summary>
    /// Maps a zero-based mission index to its button: indices 0 to 4 sit under Panel1, 5 on under
    /// Panel2. E.g. Level(7) is "Menu/LevelSelection/Panel2/Level7".
    /// </summary>
    static string Level(int i) => Screen + "Panel" + (i < 5 ? 1 : 2) + "/Level" + i;

    void OpenLevels(params (string key, int value)[] values)
    {
        Prefs(values);
        Open(1);
        ShowPanel("Menu/LevelSelection");
        Engine.Run(0.2f);
    }

    [Fact]
    public void OpeningReselectsTheSavedMissionAndLocksTheOnesAhead()
    {
        // Set before opening; the screen is expected to clear it.
        gameplaymanager.isNext = true;
        // Saved "MS" 3 is shown as "Mission 4", with its weapon image MissionWeapon3 and its
        // button marked selectedLevel.
        OpenLevels(("Mission", 6), ("MS", 3), ("PlayerCoins", 450));
        Assert.Equal("450", Text(Screen + "userCoin"));
        Assert.Equal("Mission 4", Text(Screen + "levelNumberTxt"));
        Assert.Equal("Objective of mission 4", Text(Screen + "objectiveTxt"));
        Assert.Equal("MissionWeapon3", Get<Image>(Screen + "weaponImage").sprite.name);
        Assert.Equal("selectedLevel", Get<Image>(Level(3)).sprite.name);
        Assert.True(Active(Screen + "Panel2"));
        Assert.False(gameplaymanager.isNext);

        // Mission 7 is beyond the furthest saved mission (6), so the click changes neither the
        // label nor "MS".
        Program.Click(Level(7));
        Assert.Equal("Mission 4", Text(Screen + "levelNumberTxt"));
        Assert.Equal(3, PlayerPrefs.GetInt("MS"));
    }

    [Theory]
    [InlineData(0)]
    [InlineData(9)]
    [InlineData(10)]
    public void UnlockedButtonsAreEnabledAndLoseTheirLockIcon(int mission)
    {
        OpenLevels(("Mission", mission));
        // With "Mission" m, buttons 0 to m are enabled and have their second child (the lock)
        // hidden. Row 0 unlocks only Level0; rows 9 and 10 unlock all ten.
        for (int i = 0; i < 10; i++)
        {
            Assert.Equal(i <= mission, Get<Button>(Level(i)).enabled);
            Assert.Equal(i > mission, Find(Level(i)).transform.GetChild(1).gameObject.activeSelf);
        }
    }

    [Fact]
    public void ChoosingAMissionShowsAndSavesItAndThePanelsSwitch()
    {
        OpenLevels(("Mission", 9));
        Levels.OnClickRight();
        Assert.False(Active(Screen + "Panel1"));
        Program.Click(Level(5));
        Assert.Equal(5, PlayerPrefs.GetInt("MS"));
        Assert.Equal("Mission 6", Text(Screen + "levelNumberTxt"));
        Levels.OnClickLeft();
        Assert.True(Active(Screen + "Panel1"));
        Assert.False(Active(Screen + "Panel2"));

        Levels.OnClickNext();
        Assert.True(Active("Menu/NextPanel"));
        Assert.False(Active("Menu/LevelSelection"));
        ShowPanel("Menu/LevelSelection");
        Levels.OnClickBack();
        Assert.True(Active("Menu/WeaponSelection"));

        ShowPanel("Menu/LevelSelection");
        // A mission number given as text is saved to "MS". "17" is expected to reload the main
        // menu (its second load), while "13" loads Gameplay.
        Levels.OnClickPlayMission("17");
        Engine.Frame();
        Assert.Equal(17, PlayerPrefs.GetInt("MS"));
        Assert.Equal(2, Count("\"MainMenu\" loaded"));
        ShowPanel("Menu/LevelSelection");
        Levels.OnClickPlayMission("13");
        Engine.Frame();
        Assert.Equal(13, PlayerPrefs.GetInt("MS"));
        Assert.Equal("Gameplay", Engine.SceneName);
    }

    [Fact]
    public void PlayShowsLoadingAndTheReadoutClimbsToAHundred()
    {
        OpenLevels();
        Levels.OnClickPlay();
        Assert.True(Active(Screen + "Loading"));
        Assert.Equal(1, Count("Ad: banner"));
        Text loading = Get<Text>(Screen + "Loading/LoadingTXT");
        // One readout entry per frame until the scene changes: "0", "0", "33", "67", "100".
        List<string> readout = new List<string> { loading.text };
        while (Engine.SceneName == "MainMenu")
        {
            Engine.Frame();
            readout.Add(loading.text);
        }
        Assert.Equal(new[] { "0", "0", "33", "67", "100" }, readout);
        Assert.Equal("Gameplay", Engine.SceneName);
    }
}
