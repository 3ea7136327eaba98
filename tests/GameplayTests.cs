/*
 * Drives the Gameplay scene through its missions. Play writes the mission number under "MS" and
 * any other prefs, then Open(2) starts from the splash and loads scene 2. Each test then moves the
 * engine's clock forward with Engine.Run or Engine.Frame. It checks which objects under
 * GameManager are active, what PlayerPrefs hold and how often a message appears in the log. Times
 * in the checks add up from the end of Open, so each assertion pins an event between two steps.
 */
using CoverShooter;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameplayTests : GameTest
{
    const string Manager = "GameManager/";
    static CharacterMotor Player => Get<CharacterMotor>(Manager + "Player");

    void Play(int mission, params (string key, int value)[] values)
    {
        // Prefs are written before Open, so they are already saved when the splash and the
        // Gameplay scene start.
        Prefs(("MS", mission));
        Prefs(values);
        Open(2);
    }

    /// <summary>
    /// Marks a character dead by setting IsAlive on its CharacterMotor. The path is relative to
    /// GameManager, e.g. "Player" or "Mission1/Enemy1".
    /// </summary>
    static void Kill(string path) => Get<CharacterMotor>(Manager + path).IsAlive = false;

    [Fact]
    public void MissionZeroDropsByParachuteThenLands()
    {
        Play(0);
        Assert.Equal("Successfully Land Near Enemy Base", Text(Manager + "Objective/objectiveTxt"));
        Assert.True(Active(Manager + "CircleParticles") && Active(Manager + "lvl1") && Active(Manager + "ParachuteUI/Joystickhand"));
        Assert.False(Active(Manager + "ShootingUI") || Active(Manager + "Player"));
        // Running totals after Open: the joystick hint is gone by 2.1 s, the parachute hint is up
        // by 5.1 s and gone again by 8.1 s.
        Engine.Run(2.1f);
        Assert.False(Active(Manager + "ParachuteUI/Joystickhand"));
        Engine.Run(3);
        Assert.True(Active(Manager + "ParachuteUI/ParaChutehand"));
        Engine.Run(3);
        Assert.False(Active(Manager + "ParachuteUI/ParaChutehand"));

        // Landing is signalled through the static flag, and one frame is expected to switch from
        // the parachute setup to the shooting one.
        gameplaymanager.landingFlag = true;
        Engine.Frame();
        Assert.True(Active(Manager + "Player") && Active(Manager + "MainCamera") && Active(Manager + "ShootingUI"));
        Assert.True(Active(Manager + "Mission0"));
        Assert.False(Active(Manager + "lvl1") || Active(Manager + "CircleParticles") || Active(Manager + "ParachuteUI"));
        Assert.Equal(Find(Manager + "PlayerPosition0").transform.position, Player.transform.position);
    }

    [Theory]
    [InlineData(5, 0, "lvl2", true)]
    [InlineData(6, 0, "lvl3", false)]
    [InlineData(2, 6, "lvl2", true)]
    public void MissionStartsAtItsPositionWithItsLevelAndScope(int mission, int gun, string level, bool scope)
    {
        // Each row gives the mission, the saved GunId, the level object expected to be active and
        // whether the scope button shows. For example, mission 6 with gun 0 gives lvl3 and no
        // scope.
        Play(mission, ("GunId", gun));
        Assert.Equal(Find(Manager + "PlayerPosition" + mission).transform.position, Player.transform.position);
        Assert.True(Active(Manager + "Mission" + mission) && Active(Manager + level) && Active(Manager + "MainCamera"));
        // Whichever of lvl2 and lvl3 the row does not name must be inactive.
        Assert.False(Active(Manager + (level == "lvl2" ? "lvl3" : "lvl2")) || Active(Manager + "ParachuteUI"));
        Assert.Equal(scope, Active(Manager + "Scopebtn"));
        // The objective banner is still up at 4.9 s and gone by 5.1 s, so it hides between the
        // two.
        Engine.Run(4.9f);
        Assert.True(Active(Manager + "Objective"));
        Engine.Run(0.2f);
        Assert.False(Active(Manager + "Objective"));
    }

    [Theory]
    [InlineData(2, 2, 3)]
    [InlineData(1, 3, 3)]
    public void KillingEveryEnemyWinsTheMission(int mission, int furthest, int raised)
    {
        // Row (2, 2, 3): winning mission 2 when the furthest mission is 2 raises "Mission" to 3.
        // Row (1, 3, 3): replaying mission 1 leaves it at 3.
        Play(mission, ("Mission", furthest), ("PlayerCoins", 100));
        Kill("Mission" + mission + "/Enemy1");
        Engine.Run(0.1f);
        // One of the two enemies dead is not yet a win.
        Assert.False(Crosshair.GameComplete);
        Kill("Mission" + mission + "/Enemy2");
        Engine.Run(0.1f);
        Assert.True(Crosshair.GameComplete);
        // 100 starting coins plus the win's 250 gives 350.
        Assert.Equal(350, PlayerPrefs.GetInt("PlayerCoins"));
        Assert.Equal(raised, PlayerPrefs.GetInt("Mission"));
        // The complete panel appears between 2.9 s and 3.1 s after the last kill, and the game is
        // then frozen with timeScale 0.
        Engine.Run(2.8f);
        Assert.False(Active(Manager + "CompletePanel"));
        Engine.Run(0.2f);
        Assert.True(Active(Manager + "CompletePanel"));
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(1, Count("hide banner"));
        Assert.Equal(1, Count("native interstitial"));
    }

    [Fact]
    public void ThePlayersDeathFailsTheMission()
    {
        Play(1);
        Kill("Player");
        // The fail panel waits longer than the complete panel: it shows between 4.9 s and 5.1 s
        // after the death.
        Engine.Run(4.9f);
        Assert.False(Active(Manager + "FailPanel"));
        Engine.Run(0.2f);
        Assert.True(Active(Manager + "FailPanel"));
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void OnlyTheFirstOfWinOrLossCounts()
    {
        Play(1, ("PlayerCoins", 0));
        // The player dies 0.1 s before the enemies, so the loss is expected to win out and no
        // coins are paid.
        Kill("Player");
        Engine.Run(0.1f);
        Kill("Mission1/Enemy1");
        Kill("Mission1/Enemy2");
        Engine.Run(6);
        Assert.True(Active(Manager + "FailPanel"));
        Assert.False(Active(Manager + "CompletePanel"));
        Assert.Equal(0, PlayerPrefs.GetInt("PlayerCoins"));

        // A fresh engine with the same PlayerPrefs file; PlayerCoins is reset to 0 by Play.
        Engine.Reset();
        Play(1, ("PlayerCoins", 0));
        // With both flags raised before any step, completion is the one expected to be taken,
        // paying 250.
        gameplaymanager.missionCompleteFlag = true;
        gameplaymanager.missionFailedFlag = true;
        Engine.Run(6);
        Assert.True(Active(Manager + "CompletePanel"));
        Assert.False(Active(Manager + "FailPanel"));
        Assert.Equal(250, PlayerPrefs.GetInt("PlayerCoins"));
        // A restart after a win is expected to clear Crosshair.GameComplete within 1.6 s.
        Game.OnclickRestart();
        Engine.Run(1.6f);
        Assert.False(Crosshair.GameComplete);
    }

    [Fact]
    public void PauseResumeRestartNextAndMainMenu()
    {
        Play(3);
        Game.OnClickPause();
        // While paused, a second of engine time leaves Time.time where it was.
        float time = Time.time;
        Engine.Run(1);
        Assert.Equal(time, Time.time);
        Assert.True(Active(Manager + "PausePanel"));
        Game.OnClickResume();
        Assert.Equal(1, Time.timeScale);
        Assert.False(Active(Manager + "PausePanel"));

        Game.OnClickPause();
        // Restart from a paused game sets timeScale back to 1 and shows the loading panel. The
        // count of "Gameplay" loaded goes from 1 (Open's load) to 2 between 1.4 s and 1.6 s.
        Game.OnclickRestart();
        Assert.Equal(1, Time.timeScale);
        Assert.True(Active(Manager + "LoadingPanel"));
        Engine.Run(1.4f);
        Assert.Equal(1, Count("\"Gameplay\" loaded"));
        Engine.Run(0.2f);
        Assert.Equal(2, Count("\"Gameplay\" loaded"));

        // The main menu is expected within 0.1 s, with the loading readout at "100" and not on the
        // weapon screen.
        Game.OnClickMainMenu();
        Text readout = Get<Text>(Manager + "LoadingPanel/LoadingTXT");
        Engine.Run(0.1f);
        Assert.Equal("100", readout.text);
        Assert.Equal("MainMenu", Engine.SceneName);
        Assert.False(Active("Menu/WeaponSelection"));

        // Next moves "MS" from 3 to 4 and sets "Next" to 1. The main menu then loads between 1.4 s
        // and 1.6 s and opens on WeaponSelection.
        Open(2);
        Game.OnClickNext();
        Engine.Run(1.4f);
        Assert.Equal(4, PlayerPrefs.GetInt("MS"));
        Assert.Equal(1, PlayerPrefs.GetInt("Next"));
        Assert.True(Active(Manager + "LoadingPanel"));
        Engine.Run(0.2f);
        Assert.Equal("MainMenu", Engine.SceneName);
        Assert.True(Active("Menu/WeaponSelection"));
    }

    [Fact]
    public void AmmoReadoutShowsTheEquippedGunAndHides()
    {
        Play(1);
        GunAmmo ammo = Get<GunAmmo>(Manager + "ShootingUI/GunAmmo");
        Text text = Get<Text>(Manager + "ShootingUI/GunAmmo");
        // The readout is the gun's name and its loaded bullets.
        Assert.Equal("Rifle 30", text.text);
        Assert.True(text.enabled);
        Player.InputUnequip();
        Engine.Frame();
        Assert.True(text.enabled);
        // Unequipping alone keeps the readout visible; only HideWhenNone hides it.
        ammo.HideWhenNone = true;
        Engine.Frame();
        Assert.False(text.enabled);
        ammo.HideWhenNone = false;
        // With HideWhenNone off again, a dead player still hides the readout.
        Kill("Player");
        Engine.Frame();
        Assert.False(text.enabled);
    }

    [Fact]
    public void AnimationStatesDriveThePlayersMotor()
    {
        Play(1);
        Animator animator = Get<Animator>(Manager + "Player");
        // "Hit" logs the hit at once and its cancel within 0.6 s.
        animator.Play("Hit");
        Assert.Equal(1, Count("Player: get hit"));
        Engine.Run(0.6f);
        Assert.Equal(1, Count("Player: cancel get hit"));

        // Each later state is checked at 0.2 s and again at 0.6 s, so its effect lands or ends
        // between the two.
        animator.Play("Grenade");
        Engine.Run(0.2f);
        Assert.True(Player.internalIsGrenadeAnimation);
        Engine.Run(0.4f);
        Assert.False(Player.internalIsGrenadeAnimation);

        animator.Play("Jump");
        Engine.Run(0.3f);
        Assert.Equal(0, Count("Player: end jump"));
        Engine.Run(0.3f);
        Assert.True(Count("Player: end jump") > 0);

        animator.Play("Throw");
        Engine.Run(0.2f);
        Assert.Equal(0, Count("Player: throw"));
        Engine.Run(0.4f);
        Assert.True(Count("Player: throw") > 0);

        // A shot leaves the readout at 30 while the tool animation runs. By 0.6 s the readout
        // shows the bullets actually left, which must be fewer than 30.
        animator.Play("Fire");
        Engine.Run(0.2f);
        Assert.True(Player.internalIsToolAnimation);
        Assert.Equal("Rifle 30", Text(Manager + "ShootingUI/GunAmmo"));
        Engine.Run(0.4f);
        Assert.False(Player.internalIsToolAnimation);
        Assert.Equal("Rifle " + Player.Weapon.Gun.LoadedBulletsLeft, Text(Manager + "ShootingUI/GunAmmo"));
        Assert.True(Player.Weapon.Gun.LoadedBulletsLeft < 30);

        animator.Play("Unequip");
        Engine.Run(0.2f);
        Assert.True(Player.IsEquipped);
        Engine.Run(0.4f);
        Assert.False(Player.IsEquipped);
    }
}
