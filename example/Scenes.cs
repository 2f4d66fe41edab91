/*
 * Builds the Loading and Play scenes in code and wires them the way the game scripts expect. Each
 * builder runs inside the engine's scene load with loading set, so neither AddComponent nor
 * SetActive calls Awake while objects are made. Once the builder returns, every new object active
 * in the hierarchy is awoken. All fields and listeners are therefore filled before any Awake or
 * Start reads them, and objects made inactive wait for their Awake until something shows them.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The two scenes as the editor would hold them: blank placeholder objects named after the fields
/// that hold them, every script attached, every field filled and every button wired.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        Engine.RegisterScene("Loading", BuildLoading);
        Engine.RegisterScene("Play", BuildPlay);
    }

    static void BuildLoading()
    {
        Add<GameManager>("GameManager");
        AdsManager ads = Add<AdsManager>("AdsManager");
        // Set writes by reflection, so these fields are filled even when they are not public.
        Set(ads, "AdmobAppId", "admob-app");
        Set(ads, "BannerAdId", "admob-banner");
        Set(ads, "InterstitialAdId", "admob-interstitial");
        Set(ads, "RewardedVideoId", "admob-rewarded");
        Set(ads, "UnityAdId", "unity-game");
        ads.Banner_Size = AdsManager.BannerSize.Smart;
        ads.Banner_Position = AdsManager.BannerAt.Bottom;
        SoundManager sound = Add<SoundManager>("SoundManager");
        sound.gameObject.AddComponent<AudioSource>();
        // By Clip's arithmetic these tracks last 30, 45 and 60 seconds.
        sound.BgMusic = new[] { Clip("Track1", 30), Clip("Track2", 45), Clip("Track3", 60) };

        MainUIManager ui = Add<MainUIManager>("MainUIManager");
        // Chained assignment creates each manager object and stores it in the ui field in one
        // step.
        ColorHandler colors = ui.colorhandler = Add<ColorHandler>("ColorHandler");
        ActiveVehicles vehicles = ui.activevehicle = Add<ActiveVehicles>("ActiveVehicles");
        ChangeBg changeBg = Add<ChangeBg>("ChangeBg");
        changeBg.av = vehicles;

        // Canvas is a root object. Each scene load destroys root objects not marked with
        // DontDestroyOnLoad, their children included.
        GameObject canvas = Obj("Canvas", null);
        GameObject main = ui.MainPanel = Obj("MainPanel", canvas);
        Btn("PlayBtn", main, ui.OnPlayPressed);
        ui.SettingsBtnImage = Btn("SettingsBtn", main, ui.OnSettingClick).GetComponent<Image>();
        // Made inactive, so it cannot be found or clicked until a script shows it.
        ui.IAPButton = Btn("IAPButton", main, ui.RemoveAds, false).gameObject;
        Btn("UnlockAllBtn", main, ui.UnlockAll);
        Btn("ChangeBgBtn", main, changeBg.ChangeBgNow);
        // Starts hidden, so GameObject.Find skips it and every button under it until it is shown.
        GameObject settings = ui.SettingsHolder = Obj("SettingsHolder", main, false);
        ui.SoundImage = Btn("SoundBtn", settings, ui.SoundOnOff).GetComponent<Image>();
        Btn("RateUsBtn", settings, ui.RateUs);
        Btn("MoreGamesBtn", settings, ui.MoreGames);
        Btn("PrivacyBtn", settings, ui.Privacy);
        Btn("ShareBtn", settings, ui.shareText);
        // Each lambda passes its own fixed argument to the one shared handler.
        ui.AccelerationBtn = Btn("AccelerationBtn", settings, () => ui.DrivingControl("Acc"));
        ui.SteeringBtn = Btn("SteeringBtn", settings, () => ui.DrivingControl("Steering"));
        ui.ArrowsBtn = Btn("ArrowsBtn", settings, () => ui.DrivingControl("Arrows"));
        ui.AccelerationBtnImg = ui.AccelerationBtn.GetComponent<Image>();
        ui.SteeringBtnImg = ui.SteeringBtn.GetComponent<Image>();
        ui.ArrowsBtnImg = ui.ArrowsBtn.GetComponent<Image>();

        GameObject selection = ui.VehicleSelectionPanel = Obj("VehicleSelectionPanel", canvas, false);
        ui.LeftBtn = Btn("LeftBtn", selection, () => ui.LeftRight(-1)).gameObject;
        ui.RightBtn = Btn("RightBtn", selection, () => ui.LeftRight(1)).gameObject;
        ui.VehicleInfoText = Obj("VehicleInfoText", selection, true, typeof(Text));
        ui.SelectVehicleBtn = Btn("SelectVehicleBtn", selection, ui.OnVehicleSelected);
        ui.SelectVehicleBtnImage = ui.SelectVehicleBtn.GetComponent<Image>();
        ui.SelectVehicleBtnLockImage = Obj("SelectVehicleBtnLockImage", ui.SelectVehicleBtn.gameObject, true, typeof(Image)).GetComponent<Image>();
        colors.ColorBtnImage = Btn("ColorBtn", selection, ui.ChangeVehicleColor).GetComponent<Image>();
        Btn("BackBtn", selection, () => ui.BackTo("Main"));
        ui.ModeUpBtn = Btn("ModeUpBtn", selection, () => ui.DrivingMode(-1)).gameObject;
        ui.ModeDownBtn = Btn("ModeDownBtn", selection, () => ui.DrivingMode(1)).gameObject;
        // Each mode object goes into the ui field of the same name and starts hidden.
        foreach (string mode in new[] { "DefaultMode", "RacingMode", "DriftingMode", "FunMode", "SemiArcadeMode", "SimulationMode" })
        {
            Set(ui, mode, Obj(mode, selection, false));
        }

        GameObject challenges = ui.ChallengePanel = Obj("ChallengePanel", canvas, false);
        // Creates buttons Level1 to Level33. n is the parameter of the Select lambda, so each
        // listener keeps its own level number rather than a shared counter.
        ui.LevelsBtns = Enumerable.Range(1, 33).Select(n => Btn("Level" + n, challenges, () => ui.LoadLevel(n))).ToArray();
        foreach (Button level in ui.LevelsBtns)
        {
            level.interactable = false;
            level.transform.localScale = new Vector3(0.8f, 0.8f, 1);
            // The Collider2D lets the host meet a level button with FocusFrame, and the engine
            // turns that into OnTriggerEnter2D or OnTriggerExit2D calls.
            level.gameObject.AddComponent<Collider2D>();
            level.gameObject.AddComponent<ZoomInOut>();
        }
        // Tagged InFocus and given a 1 second clip. Like the level buttons it has a Collider2D, so
        // the two can touch.
        GameObject frame = Obj("FocusFrame", challenges, true, typeof(Collider2D), typeof(AudioSource));
        frame.tag = "InFocus";
        frame.GetComponent<AudioSource>().clip = Clip("FocusSound", 1);
        Btn("ChallengeBackBtn", challenges, () => ui.BackTo("VSelection"));
        ui.Loading = Obj("Loading", canvas, false);

        GameObject showroom = Obj("Showroom", null);
        Transform platform = Obj("Platform", showroom).transform;
        for (int n = 1; n <= 8; n++)
        {
            // Each field V1 to V8 gets a one-element array holding a hidden VehicleN under
            // Platform.
            Set(vehicles, "V" + n, new[] { Obj("Vehicle" + n, platform.gameObject, false) });
        }
        vehicles.Levels = Enumerable.Range(1, 4).Select(n => Obj("Backdrop" + n, showroom, false)).ToArray();
        // Nine materials named after the fields they fill, two of them for V5.
        foreach (string material in new[] { "V1MainColor", "V2MainColor", "V3MainColor", "V4MainColor", "V5MainColor", "V5MainColor2", "V6MainColor", "V7MainColor", "V8MainColor" })
        {
            Set(colors, material, new Material { name = material });
        }
        colors.VehicleColors = new[] { new Color(1, 0, 0), new Color(0, 0, 1), new Color(0, 1, 0), new Color(1, 1, 0), new Color(0, 0, 0), new Color(1, 1, 1), new Color(1, 0.5f, 0), new Color(0.5f, 0, 1) };
        // Tagged MainCamera and left active, so Camera.main resolves to it. It stands at (0, 2,
        // -6) with Platform as its target.
        RotateAoundAndLookAt orbit = Obj("ShowroomCamera", showroom, true, typeof(Camera)).AddComponent<RotateAoundAndLookAt>();
        orbit.gameObject.tag = "MainCamera";
        orbit.transform.position = new Vector3(0, 2, -6);
        orbit.target = platform;
        Obj("TouchCamera", showroom).AddComponent<cameratest>().target = platform;
    }

    static void BuildPlay()
    {
        PlayUIManager ui = Add<PlayUIManager>("PlayUIManager");
        GameObject canvas = Obj("Canvas", null);
        GameObject play = ui.PlayPanel = Obj("PlayPanel", canvas);
        Btn("PauseBtn", play, ui.OnPause);
        Btn("CameraBtn", play, ui.ChangeCamera);
        ui.MinsText = Obj("MinsText", play, true, typeof(Text)).GetComponent<Text>();
        ui.SecondsText = Obj("SecondsText", play, true, typeof(Text)).GetComponent<Text>();
        ui.EightPoolHolderImage = Obj("EightPoolHolderImage", play, false, typeof(Image));
        // BallImage1 to BallImage15 are active themselves but stay hidden with their holder until
        // it is shown.
        ui.EightPoolBallsImages = Enumerable.Range(1, 15).Select(n => Obj("BallImage" + n, ui.EightPoolHolderImage, true, typeof(Image))).ToArray();
        ui.PausePanel = Obj("PausePanel", canvas, false);
        Btn("ResumeBtn", ui.PausePanel, ui.OnResume);
        Btn("RateUsBtn", ui.PausePanel, ui.RateUs);
        Btn("MoreGamesBtn", ui.PausePanel, ui.MoreGames);
        ui.ChallengeCompletePanel = Obj("ChallengeCompletePanel", canvas, false);
        ui.NextBtn = Btn("NextBtn", ui.ChallengeCompletePanel, ui.OnMainAndNext).gameObject;
        ui.ChallengeFailPanel = Obj("ChallengeFailPanel", canvas, false);
        // The three panels each get a RestartBtn and a MainBtn with the same names. Find returns
        // the first active match, so click RestartBtn reaches whichever panel is showing.
        foreach (GameObject panel in new[] { ui.PausePanel, ui.ChallengeCompletePanel, ui.ChallengeFailPanel })
        {
            Btn("RestartBtn", panel, ui.OnRestart);
            Btn("MainBtn", panel, ui.OnMainAndNext);
        }
        ui.LoadingPanel = Obj("LoadingPanel", canvas, false);
        ui.IAPButton = Btn("IAPButton", canvas, ui.RemoveAds, false).gameObject;
        UnityAction[] ads = { ui.Tough, ui.White, ui.Cargo1, ui.Cargo2, ui.Cargo3, ui.Jetski, ui.CargoTractorTrolley };
        // Ad1 to Ad7 follow the order of this array, and all start hidden.
        ui.Ads = ads.Select((ad, i) => Btn("Ad" + (i + 1), canvas, ad, false).gameObject).ToArray();
        ui.TicTocSfx = Obj("TicTocSfx", null, true, typeof(AudioSource)).GetComponent<AudioSource>();
        ui.TicTocSfx.clip = Clip("TicToc", 10);
        ui.GameOverSfx = Obj("GameOverSfx", null, true, typeof(AudioSource)).GetComponent<AudioSource>();
        ui.GameOverSfx.clip = Clip("GameOver", 2);
        // Index i of ChallengesLevels holds Challenge(i + 1).
        ui.ChallengesLevels = Enumerable.Range(1, 33).Select(Challenge).ToArray();

        GameObject car = Obj("Car", null, true, typeof(BoxCollider));
        // The Player tag and the BoxCollider let the host meet Car with points, balls, pockets or
        // GameOver.
        car.tag = "Player";
        GameObject spawns = Obj("Spawns", null);
        // One spawn per level: index i serves level i + 1.
        car.AddComponent<Player>().PlayerLevelPosition = Enumerable.Range(1, 33).Select(n => Spawn(n, spawns)).ToArray();
        PlayerCameraHandler cameras = car.AddComponent<PlayerCameraHandler>();
        cameras.rcccamera = Obj("RCCCamera", null, true, typeof(RCC_Camera));
        cameras.Cameras = Enumerable.Range(1, 5).Select(n => Obj("Camera" + n, null, false)).ToArray();
        OpenMazePoints maze = Add<OpenMazePoints>("OpenMazePoints");
        maze.MazePoints = Enumerable.Range(1, 5).Select(n => Obj("MazePoint" + n, null, false)).ToArray();
        maze.MiniMapImage = Obj("MiniMapImage", canvas, false, typeof(Image));
        // A BoxCollider tagged GameOver, for the host to meet with Car.
        Obj("GameOver", null, true, typeof(BoxCollider)).tag = "GameOver";
    }

    /// <summary>
    /// Levels 3, 12 and 19 hold a pool table; the others checkpoints. Level 2 also holds the
    /// obstacles.
    /// </summary>
    static GameObject Challenge(int n)
    {
        // Every level root starts hidden, so Find reaches its contents only once a script shows
        // it.
        GameObject level = Obj("Challenge" + n, null, false);
        if (n == 3 || n == 12 || n == 19)
        {
            for (int i = 1; i <= 15; i++)
            {
                // Balls are named 1 to 15. Only the shown level is active, so meet or send with a
                // number reaches that level's ball.
                Obj(i.ToString(), level, true, typeof(SphereCollider)).tag = "Ball";
            }
            for (int i = 1; i <= 6; i++)
            {
                Obj("Pocket" + i, level, true, typeof(BoxCollider), typeof(TablePockets));
            }
        }
        else
        {
            PointsHandler points = level.AddComponent<PointsHandler>();
            // Three checkpoints, Point1 to Point3, fill the PointsHandler's array in that order.
            points.Points = Enumerable.Range(1, 3).Select(i => Obj("Point" + i, level, true, typeof(BoxCollider))).ToArray();
            foreach (GameObject point in points.Points)
            {
                point.tag = "Point";
            }
        }
        if (n == 2)
        {
            CannonBall cannon = Obj("Cannon", level, true, typeof(CannonBall)).GetComponent<CannonBall>();
            // Euler(0, 90, 0) turns forward (0, 0, 1) into (1, 0, 0), so the cannon faces +x.
            cannon.transform.rotation = Quaternion.Euler(0, 90, 0);
            cannon.Ball = Obj("Ball", cannon.gameObject, true, typeof(SphereCollider), typeof(Rigidbody));
            cannon.point = Obj("point", cannon.gameObject).transform;
            cannon.point.position = new Vector3(0, 1, 1);
            MoveContainer container = Obj("Container", level, true, typeof(MoveContainer)).GetComponent<MoveContainer>();
            container.pointB = new Vector3(0, 0, 20);
            container.time = 2;
            container.IsRotate = true;
            container.fy = 90;
            Obj("Pendulum", level, true, typeof(pendulum));
            Obj("FallingHurdle", level, true, typeof(DestroyFallingHurdles));
        }
        return level;
    }

    static Transform Spawn(int n, GameObject spawns)
    {
        Transform spawn = Obj("Spawn" + n, spawns).transform;
        // Spawn n stands at (100n, 0, 0) turned 3n degrees about y; for example, Spawn5 is at
        // (500, 0, 0), turned 15 degrees.
        spawn.position = new Vector3(100 * n, 0, 0);
        spawn.rotation = Quaternion.Euler(0, 3 * n, 0);
        return spawn;
    }

    static T Add<T>(string name) where T : Component
    {
        // Creates a new root object holding one T. Built during loading, its Awake waits until the
        // load finishes.
        return new GameObject(name).AddComponent<T>();
    }

    static GameObject Obj(string name, GameObject parent, bool active = true, params Type[] components)
    {
        GameObject go = new GameObject(name, components);
        // The parent is set before SetActive, so activeInHierarchy already reflects the parent
        // when the active flag is applied.
        go.transform.SetParent(parent == null ? null : parent.transform);
        go.SetActive(active);
        return go;
    }

    static Button Btn(string name, GameObject parent, UnityAction onClick, bool active = true)
    {
        // Asking for RectTransform makes the object's transform a RectTransform. The Image lets
        // callers fetch it from the button, as SettingsBtn and SoundBtn do.
        Button button = Obj(name, parent, active, typeof(RectTransform), typeof(Image), typeof(Button)).GetComponent<Button>();
        button.onClick.AddListener(onClick);
        return button;
    }

    static AudioClip Clip(string name, int seconds)
    {
        // Creates a mono clip at 44100 Hz with seconds * 44100 samples: Clip(name, 10) gives
        // 441000 samples and a length of 10 s.
        return AudioClip.Create(name, seconds * 44100, 1, 44100, false);
    }

    /// <summary>
    /// Fills a field as the inspector does, serialized private ones included.
    /// </summary>
    static void Set(object target, string field, object value)
    {
        // A field name missing from target's type makes GetField return null, and SetValue then
        // throws NullReferenceException, so the builder stops there.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
    }
}
