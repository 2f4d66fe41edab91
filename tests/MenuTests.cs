/*
 * Drives the menu scene as a player would through GameTest's host commands. After each step it
 * checks what lands in PlayerPrefs, in the RCC_Settings fields, in the shown objects and in button
 * states. Most tests seed PlayerPrefs before Start so the menu reads those values when it loads,
 * then click through panels and look objects up with Shown, Named and Part. A few tests go into
 * Play and come back to the menu, to check that saved choices and the single managers survive the
 * scene change.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void FirstStartWritesEachDefaultOnceAndKeepsOneManager()
    {
        // Level is seeded beforehand so the check below shows that the first start writes defaults
        // only where no value exists yet: Level stays 5.
        PlayerPrefs.SetInt("Level", 5);
        Start();
        Assert.Equal("Default", PlayerPrefs.GetString("DrivingMode"));
        Assert.Equal("Arrows", PlayerPrefs.GetString("DrivingControl"));
        Assert.Equal(1, PlayerPrefs.GetInt("CurrentV"));
        // Each vehicle n defaults to colour index n-1, so V1Color is 0 and V8Color is 7, matching
        // Range(0, 8) element by element.
        Assert.Equal(Enumerable.Range(0, 8), Enumerable.Range(1, 8).Select(n => PlayerPrefs.GetInt("V" + n + "Color")));
        Assert.Equal(5, PlayerPrefs.GetInt("Level"));
        Assert.Equal("On", PlayerPrefs.GetString("Sound"));
        Assert.False(AdsRemovedFlag);

        GameManager first = GameManager.Instance;
        PlayLevel(1);
        Do("click PauseBtn", "click MainBtn");
        // The round trip through Play must keep the same GameManager instance and leave exactly
        // one object carrying each manager.
        Assert.Same(first, GameManager.Instance);
        Assert.Single(Engine.Objects, o => o.GetComponent<GameManager>() != null);
        Assert.Single(Engine.Objects, o => o.GetComponent<AdsManager>() != null);
        Assert.Single(Engine.Objects, o => o.GetComponent<SoundManager>() != null);
    }

    [Fact]
    public void SavedChoicesComeBackAtStart()
    {
        PlayerPrefs.SetString("DrivingMode", "Drift");
        PlayerPrefs.SetString("DrivingControl", "Steering");
        PlayerPrefs.SetInt("CurrentV", 8);
        PlayerPrefs.SetInt("V8Color", 2);
        PlayerPrefs.SetString("Sound", "Off");
        PlayerPrefs.SetInt("Level", 10);
        Start("click PlayBtn");
        // The saved Drift mode sits in the middle of the mode list, so its label shows with both
        // arrow buttons and the Default label is hidden.
        Assert.True(Shown("DriftingMode") && Shown("ModeUpBtn") && Shown("ModeDownBtn"));
        Assert.False(Shown("DefaultMode"));
        Assert.Equal(RCC_Settings.BehaviorType.Drift, RCC_Settings.Instance.behaviorType);
        Assert.True(RCC_Settings.instance.useSteeringWheelForSteering);
        // The chosen control's button is the one made non-interactable and gray.
        Assert.False(Part<Button>("SteeringBtn").interactable);
        Assert.Equal(Color.gray, Part<Image>("SteeringBtn").color);
        // Vehicle 8 is the last one, so only LeftBtn shows.
        Assert.True(Shown("Vehicle8") && Shown("LeftBtn"));
        Assert.False(Shown("RightBtn") || Shown("Vehicle1"));
        // The colour button takes VehicleColors[2] from the saved V8Color.
        Assert.Equal(Part<ColorHandler>("ColorHandler").VehicleColors[2], Part<Image>("ColorBtn").color);
        // Saved Sound "Off" pauses all audio and leaves the sound button white. Gray marks sound
        // on, as SoundButtonPausesAndResumesAllAudio shows.
        Assert.True(AudioListener.pause);
        Assert.Equal(Color.white, Part<Image>("SoundBtn").color);
        // Saved Level 10 enables challenge buttons up to 10 only.
        Assert.True(Part<Button>("Level10").interactable);
        Assert.False(Part<Button>("Level11").interactable);
        // Named also finds objects that are not shown, so this reads the button's own active flag
        // while its panel is hidden.
        Assert.True(Named("IAPButton").activeSelf);
    }

    [Fact]
    public void PanelsOpenAndGoBack()
    {
        Start("click PlayBtn");
        Assert.True(Shown("VehicleSelectionPanel"));
        Assert.False(Shown("MainPanel"));
        Do("click SelectVehicleBtn");
        Assert.True(Shown("ChallengePanel"));
        Do("click ChallengeBackBtn");
        Assert.True(Shown("VehicleSelectionPanel"));
        Do("click BackBtn", "click SettingsBtn");
        Assert.True(Shown("MainPanel") && Shown("SettingsHolder"));
        // The settings button is gray while the settings holder is open and white again once it
        // closes.
        Assert.Equal(Color.gray, Part<Image>("SettingsBtn").color);
        Do("click SettingsBtn");
        Assert.False(Shown("SettingsHolder"));
        Assert.Equal(Color.white, Part<Image>("SettingsBtn").color);
    }

    [Fact]
    public void ShowroomStepsThroughVehiclesAndSavesOnlyUnlockedOnes()
    {
        Start("click PlayBtn");
        // The first vehicle has no LeftBtn.
        Assert.False(Shown("LeftBtn"));
        Do("click RightBtn");
        Assert.True(Shown("Vehicle2"));
        Assert.False(Shown("Vehicle1"));
        Assert.Equal("Clear Challenge 3 To Play With This Beautiful Super Car", Part<Text>("VehicleInfoText").text);
        Assert.True(Part<Image>("SelectVehicleBtnLockImage").enabled);
        Assert.Equal(Color.gray, Part<Image>("SelectVehicleBtn").color);
        // Vehicle 2 is locked at the default Level 1. The press is refused and CurrentV stays at
        // 1.
        Assert.Contains("SelectVehicleBtn can't be pressed", Do("click SelectVehicleBtn"));
        Assert.Equal(1, PlayerPrefs.GetInt("CurrentV"));
        // The colour button still follows the showing vehicle, so it shows VehicleColors[1],
        // vehicle 2's default V2Color.
        Assert.Equal(Part<ColorHandler>("ColorHandler").VehicleColors[1], Part<Image>("ColorBtn").color);
        Do("click LeftBtn");
        Assert.True(Shown("Vehicle1") && Part<Button>("SelectVehicleBtn").interactable);
        // Back on the unlocked first vehicle, the info text is hidden.
        Assert.False(Shown("LeftBtn") || Shown("VehicleInfoText"));
    }

    [Fact]
    public void VehiclesUnlockOneLevelPastTheirChallengeAtEachEnd()
    {
        // A vehicle opens once Level is past its challenge. Vehicle 2 needs challenge 3, so Level
        // 4 opens it, while vehicle 3 needs challenge 4 and stays locked.
        PlayerPrefs.SetInt("Level", 4);
        Start("click PlayBtn", "click RightBtn");
        // Stepping onto an unlocked vehicle saves it as CurrentV at once. A locked one leaves
        // CurrentV unchanged, as the next check shows.
        Assert.Equal(2, PlayerPrefs.GetInt("CurrentV"));
        Assert.False(Part<Image>("SelectVehicleBtnLockImage").enabled);
        Do("click RightBtn");
        Assert.Equal("Clear Challenge 4 To Play With This 6x6 Wheeler", Part<Text>("VehicleInfoText").text);
        Assert.Equal(2, PlayerPrefs.GetInt("CurrentV"));
        // Five more steps reach vehicle 8, the last, so RightBtn is hidden. Its challenge 9 needs
        // Level 10.
        Do("click RightBtn", "click RightBtn", "click RightBtn", "click RightBtn", "click RightBtn");
        Assert.False(Shown("RightBtn"));
        Assert.Equal("Clear Challenge 9 To Play With This Super Car", Part<Text>("VehicleInfoText").text);
        PlayerPrefs.SetInt("Level", 10);
        // Stepping away and back re-checks the lock against the new Level 10, so vehicle 8 is now
        // saved and selectable.
        Do("click LeftBtn", "click RightBtn");
        Assert.Equal(8, PlayerPrefs.GetInt("CurrentV"));
        Assert.True(Part<Button>("SelectVehicleBtn").interactable);
    }

    [Fact]
    public void ColourButtonPaintsTheShowingVehicle()
    {
        // Four RightBtn presses reach vehicle 5 before ColorBtn is pressed.
        Start("click PlayBtn", "click RightBtn", "click RightBtn", "click RightBtn", "click RightBtn", "click ColorBtn");
        ColorHandler colors = Part<ColorHandler>("ColorHandler");
        // Whatever index ColorBtn saved in V5Color, both paint materials and the button must show
        // that same colour.
        Color chosen = colors.VehicleColors[PlayerPrefs.GetInt("V5Color")];
        Assert.Equal(chosen, colors.V5MainColor.color);
        Assert.Equal(chosen, colors.V5MainColor2.color);
        Assert.Equal(chosen, Part<Image>("ColorBtn").color);
    }

    [Fact]
    public void DrivingModeStepsThroughTheSixModes()
    {
        Start("click PlayBtn");
        // Default is the first mode, so there is no ModeUpBtn at the start.
        Assert.False(Shown("ModeUpBtn"));
        string[] labels = { "RacingMode", "FunMode", "DriftingMode", "SimulationMode", "SemiArcadeMode" };
        string[] saved = { "Racing", "Fun", "Drift", "Simulator", "SemiArcade" };
        for (int i = 0; i < 5; i++)
        {
            Do("click ModeDownBtn");
            Assert.True(Shown(labels[i]));
            Assert.Equal(saved[i], PlayerPrefs.GetString("DrivingMode"));
            // The saved string matches the RCC_Settings behaviour name, while the shown label
            // names differ, for example "DriftingMode" for "Drift".
            Assert.Equal(saved[i], RCC_Settings.Instance.behaviorType.ToString());
        }
        // After the fifth step the list ends, so ModeDownBtn is gone and the earlier label is
        // hidden.
        Assert.False(Shown("ModeDownBtn") || Shown("DriftingMode"));
        Do("click ModeUpBtn", "click ModeUpBtn", "click ModeUpBtn", "click ModeUpBtn", "click ModeUpBtn");
        Assert.True(Shown("DefaultMode"));
        // The Default mode maps to the Custom behaviour type.
        Assert.Equal(RCC_Settings.BehaviorType.Custom, RCC_Settings.Instance.behaviorType);
    }

    [Fact]
    public void ControlButtonsSetTheSteeringFlags()
    {
        Start("click SettingsBtn");
        // Arrows is the default control, so its button starts non-interactable.
        Assert.False(Part<Button>("ArrowsBtn").interactable);
        Do("click AccelerationBtn");
        Assert.True(RCC_Settings.instance.useAccelerometerForSteering);
        Assert.False(RCC_Settings.instance.useSteeringWheelForSteering);
        Assert.False(Part<Button>("AccelerationBtn").interactable);
        Assert.True(Part<Button>("ArrowsBtn").interactable);
        // The active control's button turns gray. The one it replaces becomes interactable and
        // white again.
        Assert.Equal(Color.gray, Part<Image>("AccelerationBtn").color);
        Assert.Equal("Acceleration", PlayerPrefs.GetString("DrivingControl"));
        Do("click SteeringBtn");
        Assert.True(RCC_Settings.instance.useSteeringWheelForSteering);
        Assert.Equal(Color.white, Part<Image>("AccelerationBtn").color);
        Do("click ArrowsBtn");
        // Arrows clears both steering flags.
        Assert.False(RCC_Settings.instance.useAccelerometerForSteering || RCC_Settings.instance.useSteeringWheelForSteering);
        Assert.Equal("Arrows", PlayerPrefs.GetString("DrivingControl"));
    }

    [Fact]
    public void ModeAndControlComeBackAfterAMenuReload()
    {
        // Three ModeDownBtn presses reach Drift. Acceleration is chosen inside the settings
        // holder, which is then closed.
        Start("click PlayBtn", "click ModeDownBtn", "click ModeDownBtn", "click ModeDownBtn", "click BackBtn", "click SettingsBtn", "click AccelerationBtn", "click SettingsBtn");
        // Clearing RCC_Settings here means the values checked after the reload can only come from
        // what the menu reads back from PlayerPrefs.
        RCC_Settings.Reset();
        PlayLevel(1);
        Do("click PauseBtn", "click MainBtn", "click PlayBtn");
        Assert.True(Shown("DriftingMode"));
        Assert.Equal(RCC_Settings.BehaviorType.Drift, RCC_Settings.Instance.behaviorType);
        Assert.True(RCC_Settings.instance.useAccelerometerForSteering);
        Assert.False(Part<Button>("AccelerationBtn").interactable);
    }

    [Fact]
    public void SoundButtonPausesAndResumesAllAudio()
    {
        Start("click SettingsBtn", "click SoundBtn");
        Assert.True(AudioListener.pause);
        Assert.Equal(Color.white, Part<Image>("SoundBtn").color);
        Assert.Equal("Off", PlayerPrefs.GetString("Sound"));
        Do("click SoundBtn");
        Assert.False(AudioListener.pause);
        Assert.Equal(Color.gray, Part<Image>("SoundBtn").color);
        Assert.Equal("On", PlayerPrefs.GetString("Sound"));
    }

    [Fact]
    public void OpenChallengeLoadsPlayAfterAnInterstitial()
    {
        Start("click PlayBtn", "click SelectVehicleBtn");
        // Only challenge 1 is open at the default Level 1.
        Assert.Contains("Level2 can't be pressed", Do("click Level2"));
        Do("click Level1");
        Assert.True(Shown("Loading"));
        // The interstitial is printed within half a second of choosing the level.
        Assert.Contains("AdMob: interstitial shown", Do("wait 0.5"));
        Do("wait 0.9");
        // At 1.4 s the Loading scene is still active. By 1.6 s Play has loaded, which is why
        // PlayLevel waits 1.6 s.
        Assert.Equal("Loading", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        Do("wait 0.2");
        Assert.Equal("Play", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        Assert.Equal(1, GameManager.Level);
        Assert.True(Shown("Challenge1"));
    }

    [Fact]
    public void MenuLinksOpenTheirAddresses()
    {
        string printed = Start("click SettingsBtn", "click RateUsBtn", "click MoreGamesBtn", "click PrivacyBtn");
        Assert.Contains("Open URL: market://details?id=com.sampledev.android.xtreme.challenges", printed);
        Assert.Contains("Open URL: https://play.google.com/store/apps/developer?id=Sample+Dev", printed);
        Assert.Contains("Open URL: https://sites.google.com/view/sampledevprivacy", printed);
    }

    [Fact]
    public void ShareSendsAPlainTextShare()
    {
        string printed = Start("click SettingsBtn", "click ShareBtn");
        Assert.Contains("Share: action android.intent.action.SEND, type text/plain, subject xtreme challenges, text https://play.google.com/store/apps/details?id=com.sampledev.android.xtreme.challenges", printed);
    }

    [Fact]
    public void UnlockAllNeedsTheTenthPress()
    {
        Start();
        // Nine presses change nothing. The tenth sets Level to 33.
        for (int i = 0; i < 9; i++)
        {
            Do("click UnlockAllBtn");
        }
        Assert.Equal(1, PlayerPrefs.GetInt("Level"));
        Do("click UnlockAllBtn");
        Assert.Equal(33, PlayerPrefs.GetInt("Level"));
        PlayLevel(1);
        Do("click PauseBtn", "click MainBtn");
        // After a trip through Play the reloaded menu enables the last challenge, Level33.
        Assert.True(Part<Button>("Level33").interactable);
    }

    [Fact]
    public void ChangeBgShowsOneRandomBackdrop()
    {
        Start();
        HashSet<string> seen = new HashSet<string>();
        // Each of the 20 looks must show exactly one of the four backdrops. Seeing at least two
        // distinct ones shows the choice changes between presses.
        for (int i = 0; i < 20; i++)
        {
            string[] shown = Enumerable.Range(1, 4).Select(n => "Backdrop" + n).Where(Shown).ToArray();
            Assert.Single(shown);
            seen.Add(shown[0]);
            Do("click ChangeBgBtn");
        }
        Assert.True(seen.Count > 1);
    }

    [Fact]
    public void MusicPlaysAnotherTrackWhenOneEndsAndQuietensInPlay()
    {
        Start();
        AudioSource music = Part<AudioSource>("SoundManager");
        Assert.True(music.isPlaying);
        Assert.Contains(music.clip, Part<SoundManager>("SoundManager").BgMusic);
        // The wait is the clip length plus 0.1 s, formatted with the invariant culture so the host
        // reads a decimal point on any locale. Music still playing afterwards shows a further
        // track started.
        Do("wait " + (music.clip.length + 0.1f).ToString(System.Globalization.CultureInfo.InvariantCulture));
        Assert.True(music.isPlaying);
        PlayLevel(1);
        // Entering Play lowers the music volume to 0.25.
        Assert.Equal(0.25f, music.volume);
    }

    [Fact]
    public void FocusFrameZoomsTheLevelButton()
    {
        // A meet between Level1 and FocusFrame starts the frame's sound and, within 3 s, scales
        // the button up to at least 0.99.
        Start("click PlayBtn", "click SelectVehicleBtn", "meet Level1 FocusFrame");
        Assert.True(Part<AudioSource>("FocusFrame").isPlaying);
        Do("wait 3");
        Assert.True(Part<RectTransform>("Level1").localScale.x > 0.99f);
        // Parting them scales it back below 0.81.
        Do("part Level1 FocusFrame", "wait 3");
        Assert.True(Part<RectTransform>("Level1").localScale.x < 0.81f);
    }

    [Fact]
    public void ShowroomCameraOrbitsAndLooksAtItsTarget()
    {
        Start();
        Transform camera = Named("ShowroomCamera").transform;
        Vector3 target = Named("Platform").transform.position;
        Vector3 before = camera.position;
        Do("wait 10");
        Assert.True((camera.position - before).magnitude > 0.05f);
        // Over 10 s the camera moves more than 0.05 yet keeps its distance to Platform to three
        // decimals, and it keeps facing Platform.
        Assert.Equal((before - target).magnitude, (camera.position - target).magnitude, 3);
        Near((target - camera.position).normalized, camera.TransformDirection(Vector3.forward));
    }

    [Fact]
    public void TouchMovesTheCameraAndItLooksAtItsTarget()
    {
        Start("touch 640 360");
        Transform main = Named("ShowroomCamera").transform, camera = Named("TouchCamera").transform;
        // A touch at 640, 360 puts TouchCamera 10 units ahead of the showroom camera along its
        // forward direction. After 0.1 s it faces Platform.
        Near(main.position + main.TransformDirection(Vector3.forward) * 10, camera.position);
        Do("wait 0.1");
        Near((Named("Platform").transform.position - camera.position).normalized, camera.TransformDirection(Vector3.forward));
    }
}
