/*
 * Builds the game's three scenes in code and registers them as callbacks under their build indexes
 * 0 to 2. The engine runs a scene's callback whenever that scene loads. The small helpers create
 * named objects under a parent, optionally inactive, and add Text, Image or Button components to
 * them. MainMenu builds the menu's panels and wires the fields of MainUtill, VehicalSelection,
 * LevelSelection and the shop controls, so those scripts find the objects they switch between.
 * Gameplay builds the manager, the player with its animator states, the HUD, ten missions with two
 * enemies each, their start positions and a timed hint.
 */
using System;
using System.Linq;
using CoverShooter;
using ControlFreak2;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Utility;

/// <summary>
/// The game's three scenes, built in code with just the objects, components and field values that
/// the scripts look up or bind. Art is named placeholders.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        // The splash scene holds one root object whose only script is GoToGame.
        Engine.RegisterScene(0, "Splash", () => Go("Splash").AddComponent<GoToGame>());
        Engine.RegisterScene(1, "MainMenu", MainMenu);
        Engine.RegisterScene(2, "Gameplay", Gameplay);
    }

    /// <summary>
    /// An object created inactive is still reachable by path through Engine.Find. Its scripts stay
    /// off until it is activated.
    /// </summary>
    static GameObject Go(string name, GameObject parent = null, bool active = true)
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.parent = parent.transform;
        go.SetActive(active);
        return go;
    }

    static Text Txt(string name, GameObject parent) => Go(name, parent).AddComponent<Text>();
    static Image Img(string name, GameObject parent, bool active = true) => Go(name, parent, active).AddComponent<Image>();

    /// <summary>
    /// A button is an Image object with a Button added. Without onClick it has no listener, so
    /// clicking it does nothing.
    /// </summary>
    static Button Btn(string name, GameObject parent, Action onClick = null)
    {
        GameObject go = Img(name, parent).gameObject;
        Button button = go.AddComponent<Button>();
        if (onClick != null) button.onClick.AddListener(onClick);
        return button;
    }

    /// <summary>
    /// Builds an array by index. Many(3, f) gives f(0), f(1) and f(2).
    /// </summary>
    static T[] Many<T>(int count, Func<int, T> make) => Enumerable.Range(0, count).Select(make).ToArray();

    static void MainMenu()
    {
        GameObject menu = Go("Menu");
        MainUtill mu = menu.AddComponent<MainUtill>();
        mu.AS = menu.AddComponent<AudioSource>();
        mu.ACC = new[] { new AudioClip("click"), new AudioClip("buy") };
        // The one black screen object is shared by MainUtill, VehicalSelection and LevelSelection.
        GameObject black = Img("BlackScreen", menu, false).gameObject;
        mu.BlackScreen = black;

        GameObject main = Go("MainMenu", menu);
        mu.mainmenu = main;
        mu.CoinsText1 = Txt("CoinsText1", main);
        // Listeners are bound to methods of this MainUtill instance, so "click
        // Menu/MainMenu/ALLLevelsADD" runs UnLockAllMapBtnListener.
        mu.ALLLevelsADD = Btn("ALLLevelsADD", main, mu.UnLockAllMapBtnListener).gameObject;
        mu.AllVehcialsADD = Btn("AllVehcialsADD", main).gameObject;
        mu.rewardbtn = Btn("rewardbtn", main, mu.ShowRewardVideo).gameObject;
        GameObject chapter = Go("Chapter2", main);
        chapter.AddComponent<UIChapterControl>();
        mu.chapterLockObj = Go("Lock", chapter);

        // Both panels start hidden. The selection chain runs main menu, then weapons, then levels,
        // and back in the other direction.
        GameObject weapons = Go("WeaponSelection", menu, false);
        GameObject levels = Go("LevelSelection", menu, false);
        mu.VehicalSelection = weapons;
        VehicalSelection vs = weapons.AddComponent<VehicalSelection>();
        vs.Current = weapons;
        vs.Next = levels;
        vs.Back = main;
        vs.BlackScreen = black;
        vs.AnimatedLoadingScene = Go("AnimatedLoadingScene", menu, false);
        vs.insufficent = Go("insufficent", weapons, false);
        vs.Guns = Go("Guns", weapons);
        // Seven guns, matching the seven entries of each stat, material and price array below.
        vs.Busues = Many(7, i => Go("Gun" + i, vs.Guns, false));
        vs.Lock = Go("Lock", weapons, false);
        vs.UnlockBtn = Btn("UnlockBtn", weapons, vs.OnclickBuy).gameObject;
        // Btn has no active flag, so these buttons are hidden after creation.
        vs.UnlockBtn.SetActive(false);
        vs.SkinBuyBtn = Btn("SkinBuyBtn", weapons, vs.BuySkin2).gameObject;
        vs.SkinBuyBtn.SetActive(false);
        vs.buyImage = Go("buyImage", weapons, false);
        vs.skinLock1 = Go("skinLock1", weapons);
        vs.skinLock2 = Go("skinLock2", weapons);
        vs.priceTxt = Txt("priceTxt", weapons);
        vs.userCoin = Txt("userCoin", weapons);
        vs.Speed = Img("Speed", weapons);
        vs.Acceleration = Img("Acceleration", weapons);
        vs.Hand = Img("Hand", weapons);
        vs.Power = Img("Power", weapons);
        vs.WeaponPlaces = Many(3, i => Img("WeaponPlace" + i, weapons));
        vs.weaponMats = Many(7, i => new Material("Gun" + i + "Material"));
        // Three sprites per gun. Index i belongs to gun i/3, variant i%3, so i = 7 gives
        // "Gun2Image1". The textures follow the same pattern.
        vs.WeaponImages = Many(21, i => new Sprite("Gun" + i / 3 + "Image" + i % 3));
        vs.WeaponTexture = Many(21, i => new Texture("Gun" + i / 3 + "Texture" + i % 3));
        // Each stat array has one value per gun, by index, e.g. SpeedArr[6] = 0.9 for the last
        // gun.
        vs.SpeedArr = new[] { 0.3f, 0.4f, 0.5f, 0.6f, 0.7f, 0.8f, 0.9f };
        vs.ACCArr = new[] { 0.5f, 0.45f, 0.6f, 0.55f, 0.7f, 0.75f, 0.8f };
        vs.HandArr = new[] { 0.9f, 0.8f, 0.7f, 0.6f, 0.5f, 0.4f, 0.3f };
        vs.PowerArr = new[] { 0.2f, 0.35f, 0.5f, 0.6f, 0.7f, 0.85f, 1f };
        // Gun 0 costs 0 coins and each next gun 2000 more.
        vs.VehicalPrices = new[] { 0, 2000, 4000, 6000, 8000, 10000, 12000 };
        mu.CoinsText2 = Txt("CoinsText2", weapons);

        LevelSelection ls = levels.AddComponent<LevelSelection>();
        ls.Current = levels;
        ls.Back = weapons;
        ls.Next = Go("NextPanel", menu, false);
        ls.BlackScreen = black;
        ls.loading = Go("Loading", levels, false);
        ls.LoadingTXT = Txt("LoadingTXT", ls.loading);
        ls.Panel1 = Go("Panel1", levels);
        ls.Panel2 = Go("Panel2", levels, false);
        // Ten buttons: 0 to 4 go under Panel1, which is shown, and 5 to 9 under Panel2, which is
        // hidden. Each passes its own index as text, so Level3 calls OnClickPlayMission("3").
        ls.Buttons = Many(10, i =>
        {
            GameObject button = Btn("Level" + i, i < 5 ? ls.Panel1 : ls.Panel2, () => ls.OnClickPlayMission(i.ToString())).gameObject;
            // Every level button gets Number and LockIcon children.
            Go("Number", button);
            Go("LockIcon", button);
            return button;
        });
        // Mission texts and sprites are indexed from 0, so index 0 reads "Mission 1".
        ls.LevelNumberTxt = Many(12, i => "Mission " + (i + 1));
        ls.LevelDescriptionTxt = Many(12, i => "Objective of mission " + (i + 1));
        ls.WeaponsSprite = Many(12, i => new Sprite("MissionWeapon" + i));
        ls.selectedLevel = new Sprite("selectedLevel");
        ls.simpleLvl = new Sprite("simpleLvl");
        ls.levelNumberTxt = Txt("levelNumberTxt", levels);
        ls.objectiveTxt = Txt("objectiveTxt", levels);
        ls.weaponImage = Img("weaponImage", levels);
        ls.userCoin = Txt("userCoin", levels);
        mu.CoinsText3 = Txt("CoinsText3", levels);

        GameObject shop = Go("Shop", menu, false);
        mu.shopobj = shop;
        mu.CoinsText4 = Txt("CoinsText4", shop);
        // The shop controller writes to the same Text that MainUtill holds as CoinsText4.
        shop.AddComponent<PanalController>().shopCoinTxt = mu.CoinsText4;
        GameObject coins = Go("CoinStore", shop);
        // Four coin offers, each with a video button. All but the 200-coin offer also get a
        // LockImg.
        foreach (string tier in new[] { "ShopCoin_200", "ShopCoin_500", "ShopCoin_1000", "ShopCoin_2000" })
        {
            GameObject offer = Go(tier, coins);
            Btn("WatchVideoGetCoinBtn", offer);
            if (tier != "ShopCoin_200") Img("LockImg", offer);
        }
        coins.AddComponent<UICoinStoreControl>();
        GameObject store = Go("WeaponStore", shop);
        // Three offers, each with a GetBtn and a hidden UnLock child.
        foreach (string offer in new[] { "Unlock Levels", "Unlock Weaons", "Unlock Everything" })
        {
            GameObject go = Go(offer, store);
            Btn("GetBtn", go);
            Go("UnLock", go, false);
        }
        store.AddComponent<UIWeaponStoreControl>().tipPanel = Go("tipPanel", store, false);

        mu.Setting = Go("Setting", menu, false);
        mu.CoinsText5 = Txt("CoinsText5", mu.Setting);
        mu.Exit = Go("Exit", menu, false);
    }

    static void Gameplay()
    {
        GameObject manager = Go("GameManager");
        gameplaymanager gm = manager.AddComponent<gameplaymanager>();

        // The player starts inactive with a rifle loaded with 30 bullets.
        GameObject player = Go("Player", manager, false);
        CharacterMotor motor = player.AddComponent<CharacterMotor>();
        motor.Weapon.Gun = new Gun { Name = "Rifle", LoadedBulletsLeft = 30 };
        Animator animator = player.AddComponent<Animator>();
        // Each state lasts 0.5 s, which is 30 frames, and has one behaviour. "play
        // GameManager/Player Fire" runs WeaponUseAnimation.
        animator.AddState("Hit", 0.5f, new GetHitAnimation());
        animator.AddState("Grenade", 0.5f, new GrenadeAnimation());
        animator.AddState("Jump", 0.5f, new JumpAnimation());
        animator.AddState("Throw", 0.5f, new ThrowAnimation());
        animator.AddState("Unequip", 0.5f, new UnequipAnimation());
        animator.AddState("Fire", 0.5f, new WeaponUseAnimation());
        gm.Playerobj = player;

        gm.CircleParticles = Go("CircleParticles", manager, false);
        gm.mainCamera = Go("MainCamera", manager, false);
        gm.parachuteDrop = Go("ParachuteDrop", manager);
        gm.lvl1 = Go("lvl1", manager, false);
        gm.lvl2 = Go("lvl2", manager, false);
        gm.lvl3 = Go("lvl3", manager, false);
        gm.parachuteUI = Go("ParachuteUI", manager);
        // The hand hints sit hidden under the parachute UI.
        gm.Joystickhand = Go("Joystickhand", gm.parachuteUI, false);
        gm.ParaChutehand = Go("ParaChutehand", gm.parachuteUI, false);

        gm.shootingUI = Go("ShootingUI", manager);
        // The ammo label reads the player's motor.
        Txt("GunAmmo", gm.shootingUI).gameObject.AddComponent<GunAmmo>().Motor = motor;
        // The mini-map's rect is sized 200 by 100.
        GameObject map = Img("MiniMap", gm.shootingUI).gameObject;
        ((RectTransform)map.transform).size = new Vector3(200, 100, 0);
        map.AddComponent<InnerMap>();
        Img("MapArrow", map).gameObject.AddComponent<MapArrow>();

        // Ten inactive missions. Each holds two enemy motors, the ones a mission collects from its
        // children; "kill GameManager/Mission0/Enemy1" kills the first.
        gm.allMissions = Many(10, i =>
        {
            MissionManager mission = Go("Mission" + i, manager, false).AddComponent<MissionManager>();
            mission.Player = motor;
            Go("Enemy1", mission.gameObject).AddComponent<CharacterMotor>();
            Go("Enemy2", mission.gameObject).AddComponent<CharacterMotor>();
            return mission;
        });
        // Position i is at (10i, 0, 5i), so PlayerPosition3 is at (30, 0, 15).
        gm.Playerpositions = Many(10, i =>
        {
            GameObject position = Go("PlayerPosition" + i, manager);
            position.transform.position = new Vector3(10 * i, 0, 5 * i);
            return position;
        });

        gm.pausePanal = Go("PausePanel", manager, false);
        gm.failPanal = Go("FailPanel", manager, false);
        gm.completePanal = Go("CompletePanel", manager, false);
        gm.gameplaypanal = Go("GameplayPanel", manager);
        gm.loadingPanal = Go("LoadingPanel", manager, false);
        gm.LoadingTXT = Txt("LoadingTXT", gm.loadingPanal);
        // The counter is given the same Text it sits on.
        gm.LoadingTXT.gameObject.AddComponent<LoadingTextCounter>().LoadingText = gm.LoadingTXT;
        gm.objective = Go("Objective", manager);
        gm.objectiveTxt = Txt("objectiveTxt", gm.objective);
        gm.Scopebtn = Go("Scopebtn", manager, false);
        gm.ChangeWeapon = Go("ChangeWeapon", manager).AddComponent<TouchButton>();

        // The hint is an inactive root object. The timer entries activate it after a delay of 2
        // and deactivate it after a delay of 4.
        GameObject hint = Go("Hint", null, false);
        Go("Timers").AddComponent<TimedObjectActivator>().entries.entries = new[]
        {
            new TimedObjectActivator.Entry { target = hint, action = TimedObjectActivator.Action.Activate, delay = 2 },
            new TimedObjectActivator.Entry { target = hint, action = TimedObjectActivator.Action.Deactivate, delay = 4 },
        };
    }
}
