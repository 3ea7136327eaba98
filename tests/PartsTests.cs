/*
 * Tests smaller game parts in place in the Gameplay scene: the minimap and its arrow, the loading
 * counter, the timed activator's entries, and GameDataManager's coin and mission counters.
 */
using UnityEngine;
using UnityStandardAssets.Utility;
using Xunit;

public class PartsTests : GameTest
{
    [Fact]
    public void MinimapRadiusIsTheSmallerHalfExtentAndTheArrowTakesTheRotation()
    {
        Prefs(("MS", 1));
        Open(2);
        Assert.Equal(50f, Get<InnerMap>("GameManager/ShootingUI/MiniMap").getMapRadius());
        Quaternion quarterTurn = new Quaternion(0, 0, 0.7071f, 0.7071f);
        Get<MapArrow>("GameManager/ShootingUI/MiniMap/MapArrow").rotate(quarterTurn);
        Assert.Equal(quarterTurn, Find("GameManager/ShootingUI/MiniMap/MapArrow").transform.rotation);
    }

    [Fact]
    public void LoadingCounterShowsItsValueAndItsChangesAfterASecond()
    {
        Open(2);
        LoadingTextCounter counter = Get<LoadingTextCounter>("GameManager/LoadingPanel/LoadingTXT");
        // The value is shown as soon as the panel is activated. A change shows only after about a
        // second: still "42 " at 0.9 s, "77 " by 1.1 s.
        counter.counter = 42;
        Find("GameManager/LoadingPanel").SetActive(true);
        Assert.Equal("42 ", counter.LoadingText.text);
        counter.counter = 77;
        Engine.Run(0.9f);
        Assert.Equal("42 ", counter.LoadingText.text);
        Engine.Run(0.2f);
        Assert.Equal("77 ", counter.LoadingText.text);
    }

    [Fact]
    public void TimedActivatorActsOnItsTargetsAfterTheirDelays()
    {
        Open(2);
        // The scene's Hint appears between 1.9 s and 2.1 s and is gone by 4.1 s.
        Engine.Run(1.9f);
        Assert.False(Active("Hint"));
        Engine.Run(0.2f);
        Assert.True(Active("Hint"));
        Engine.Run(2);
        Assert.False(Active("Hint"));

        GameObject doomed = new GameObject("Doomed");
        GameObject timers = new GameObject("MoreTimers");
        // The object stays inactive while its entries are assigned, because in this engine a new
        // component on an inactive object gets no Awake or OnEnable. Activating it afterwards
        // starts the timers with the entries in place.
        timers.SetActive(false);
        timers.AddComponent<TimedObjectActivator>().entries.entries = new[]
        {
            new TimedObjectActivator.Entry { target = doomed, action = TimedObjectActivator.Action.Destroy, delay = 1 },
            new TimedObjectActivator.Entry { action = TimedObjectActivator.Action.ReloadLevel, delay = 2 },
        };
        timers.SetActive(true);
        Engine.Run(0.9f);
        Assert.True(doomed);
        Engine.Run(0.2f);
        Assert.False(doomed);
        // The ReloadLevel entry at 2 s brings a second Gameplay load and no logged error.
        Engine.Run(1);
        Assert.Equal(2, Count("\"Gameplay\" loaded"));
        Assert.Equal(0, Count("Error"));
    }

    [Fact]
    public void CoinsNeverGoBelowZeroAndMissionsRise()
    {
        GameDataManager data = GameDataManager.Instance;
        // The result is the new total, or -1 when it would drop below zero. E.g. 100 - 150 gives
        // -1 and leaves 100, while 100 - 100 gives 0.
        Assert.Equal(100, data.UpdateUserCoin(100));
        Assert.Equal(-1, data.UpdateUserCoin(-150));
        Assert.Equal(100, data.GetUserCoin());
        Assert.Equal(0, data.UpdateUserCoin(-100));
        Assert.Equal(1, data.UpdateMission());
        data.UnLockAllMission();
        Assert.Equal(10, data.GetMission());
    }
}
