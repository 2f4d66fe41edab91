/*
 * Runs the main menu of a driving game: the main, vehicle-selection, challenge and settings
 * panels, plus vehicle browsing, driving mode, steering control and sound toggles. Awake reads
 * saved choices from PlayerPrefs and applies them to both the UI and RCC_Settings. The public
 * methods, called from UI buttons, change the same state and write it back under the same keys
 * ("DrivingMode", "DrivingControl", "CurrentV", "Sound", "Level"). Navigation runs from main to
 * vehicle selection to the challenge list; choosing a level stores it in GameManager.Level, and a
 * coroutine then shows an interstitial ad unless ads were removed and loads the "Play" scene.
 * Saved "Level" progress gates the vehicles: a locked vehicle can be previewed but is saved as
 * current only once unlocked.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;

public class MainUIManager : MonoBehaviour
{

    public GameObject IAPButton;
    public GameObject MainPanel;
    public GameObject VehicleSelectionPanel;
    public GameObject ChallengePanel;
    public GameObject SettingsHolder;
    public GameObject Loading;
    public Image SettingsBtnImage;
    public Image SelectVehicleBtnImage;
    public Image SelectVehicleBtnLockImage;
    public GameObject LeftBtn;
    public GameObject RightBtn;
    public GameObject VehicleInfoText;
    public Button SelectVehicleBtn;

    public ColorHandler colorhandler;
    public ActiveVehicles activevehicle;

    public GameObject ModeUpBtn;
    public GameObject ModeDownBtn;
    public GameObject DefaultMode;
    public GameObject RacingMode;
    public GameObject DriftingMode;
    public GameObject FunMode;
    public GameObject SemiArcadeMode;
    public GameObject SimulationMode;

    public Button AccelerationBtn;
    public Button SteeringBtn;
    public Button ArrowsBtn;
    public Image AccelerationBtnImg;
    public Image SteeringBtnImg;
    public Image ArrowsBtnImg;
    public Image SoundImage;


    /// <summary>
    /// Index of the vehicle being previewed, kept in 1..8 by hiding LeftBtn at 1 and RightBtn at 8;
    /// LeftRight and ChangeVehicleColor pass it on to colorhandler and activevehicle.
    /// </summary>
    private int VehicleShowing = 1;

    /// <summary>
    /// Index into the driving-mode sequence 1 Default, 2 Racing, 3 Fun, 4 Drift, 5 Simulator, 6
    /// SemiArcade; DrivingMode steps it and Awake restores it from the saved string.
    /// </summary>
    private int CurrentMode = 1;

    /// <summary>
    /// Challenge buttons in level order; Awake enables indices 0 through Level-1, so a saved Level
    /// of 3 enables the first three buttons.
    /// </summary>
    public Button[] LevelsBtns;
    /// <summary>
    /// Tracks whether the settings holder is open, so OnSettingClick can toggle it and its button
    /// tint together.
    /// </summary>
    private bool IsSettingsHolderOn;

    /// <summary>
    /// Counts calls to UnlockAll; only the tenth call has any effect.
    /// </summary>
    int unlockall = 0;
    /// <summary>
    /// Restores every saved menu choice before the first frame. A missing or unrecognised
    /// PlayerPrefs value matches no branch, which leaves that control at its inspector state and
    /// leaves CurrentMode or VehicleShowing at 1.
    /// </summary>
    void Awake()
    {
        // WaitForSeconds in Load runs on scaled time, so a time scale of 0 carried over from
        // another scene would stall the loading coroutine.
        Time.timeScale = 1;

        // Each branch pairs the saved mode name with an RCC behaviour type and a CurrentMode
        // number. These names must match the strings DrivingMode writes, or the saved mode will
        // not restore.
        if (PlayerPrefs.GetString("DrivingMode").Equals("Default"))
        {

            ModeUpBtn.SetActive(false);
            RCC_Settings.Instance.behaviorType = RCC_Settings.BehaviorType.Custom;
            OnCurrentModeImage(true, false, false, false, false, false);
            CurrentMode = 1;

        }
        else if (PlayerPrefs.GetString("DrivingMode").Equals("Racing"))
        {

            ModeUpBtn.SetActive(true);
            RCC_Settings.Instance.behaviorType = RCC_Settings.BehaviorType.Racing;
            OnCurrentModeImage(false, true, false, false, false, false);
            CurrentMode = 2;

        }
        else if (PlayerPrefs.GetString("DrivingMode").Equals("Fun"))
        {
            RCC_Settings.Instance.behaviorType = RCC_Settings.BehaviorType.Fun;
            OnCurrentModeImage(false, false, true, false, false, false);
            CurrentMode = 3;

        }
        else if (PlayerPrefs.GetString("DrivingMode").Equals("Drift"))
        {
            RCC_Settings.Instance.behaviorType = RCC_Settings.BehaviorType.Drift;
            OnCurrentModeImage(false, false, false, true, false, false);
            CurrentMode = 4;

        }
        else if (PlayerPrefs.GetString("DrivingMode").Equals("Simulator"))
        {

            ModeDownBtn.SetActive(true);
            RCC_Settings.Instance.behaviorType = RCC_Settings.BehaviorType.Simulator;
            OnCurrentModeImage(false, false, false, false, true, false);
            CurrentMode = 5;

        }
        else if (PlayerPrefs.GetString("DrivingMode").Equals("SemiArcade"))
        {

            ModeDownBtn.SetActive(false);
            RCC_Settings.Instance.behaviorType = RCC_Settings.BehaviorType.SemiArcade;
            OnCurrentModeImage(false, false, false, false, false, true);
            CurrentMode = 6;

        }

        // Restores the steering input. The chosen option's button is made non-interactable and
        // tinted gray, the same look DrivingControl gives it. The "Arrows" choice clears both RCC
        // steering flags.
        if (PlayerPrefs.GetString("DrivingControl").Equals("Acceleration"))
        {
            AccelerationBtn.interactable = false;
            SteeringBtn.interactable = true;
            ArrowsBtn.interactable = true;
            AccelerationBtnImg.color = Color.gray;
            SteeringBtnImg.color = Color.white;
            ArrowsBtnImg.color = Color.white;
            RCC_Settings.instance.useAccelerometerForSteering = true;
            RCC_Settings.instance.useSteeringWheelForSteering = false;
        }
        else if (PlayerPrefs.GetString("DrivingControl").Equals("Steering"))
        {
            AccelerationBtn.interactable = true;
            SteeringBtn.interactable = false;
            ArrowsBtn.interactable = true;
            AccelerationBtnImg.color = Color.white;
            SteeringBtnImg.color = Color.gray;
            ArrowsBtnImg.color = Color.white;
            RCC_Settings.instance.useAccelerometerForSteering = false;
            RCC_Settings.instance.useSteeringWheelForSteering =true;
        }
        else if (PlayerPrefs.GetString("DrivingControl").Equals("Arrows"))
        {
            AccelerationBtn.interactable = true;
            SteeringBtn.interactable = true;
            ArrowsBtn.interactable = false;
            AccelerationBtnImg.color = Color.white;
            SteeringBtnImg.color = Color.white;
            ArrowsBtnImg.color = Color.gray;
            RCC_Settings.instance.useAccelerometerForSteering=false;
            RCC_Settings.instance.useSteeringWheelForSteering = false;
        }

        // Restores which vehicle was last saved as current. Saved vehicles are unlocked by
        // definition, so every branch enables the select button and hides the lock icon. Vehicle 1
        // hides the info text, and the end vehicles hide their outward arrow.
        if (PlayerPrefs.GetInt("CurrentV") == 1)
        {

           SelectVehicleBtn.interactable = true;
            SelectVehicleBtnImage.color = Color.white;
            SelectVehicleBtnLockImage.enabled = false;
            LeftBtn.SetActive(false);
            VehicleInfoText.GetComponent<Text>().text = string.Empty;
            VehicleInfoText.SetActive(false);
            VehicleShowing = 1;

        }
        else if (PlayerPrefs.GetInt("CurrentV") == 2)
        {
            LeftBtn.SetActive(true);
            RightBtn.SetActive(true);
            VehicleInfoText.GetComponent<Text>().text = string.Empty; ;
            SelectVehicleBtn.interactable = true;
            SelectVehicleBtnImage.color = Color.white;
            SelectVehicleBtnLockImage.enabled = false;
            VehicleInfoText.SetActive(true);
            VehicleShowing = 2;

        }
        else if (PlayerPrefs.GetInt("CurrentV") == 3)
        {
            LeftBtn.SetActive(true);
            RightBtn.SetActive(true);
            VehicleInfoText.GetComponent<Text>().text = string.Empty; ;
            SelectVehicleBtn.interactable = true;
            SelectVehicleBtnImage.color = Color.white;
            SelectVehicleBtnLockImage.enabled = false;
            VehicleInfoText.SetActive(true);
            VehicleShowing = 3;

        }
        else if (PlayerPrefs.GetInt("CurrentV") == 4)
        {
            LeftBtn.SetActive(true);
            RightBtn.SetActive(true);
            VehicleInfoText.GetComponent<Text>().text = string.Empty; ;
            SelectVehicleBtn.interactable = true;
            SelectVehicleBtnImage.color = Color.white;
            SelectVehicleBtnLockImage.enabled = false;
            VehicleInfoText.SetActive(true);
            VehicleShowing = 4;

        }
        else if (PlayerPrefs.GetInt("CurrentV") == 5)
        {
            LeftBtn.SetActive(true);
            RightBtn.SetActive(true);
            VehicleInfoText.GetComponent<Text>().text = string.Empty; ;
            SelectVehicleBtn.interactable = true;
            SelectVehicleBtnImage.color = Color.white;
            SelectVehicleBtnLockImage.enabled = false;
            VehicleInfoText.SetActive(true);
            VehicleShowing = 5;
        }
        else if (PlayerPrefs.GetInt("CurrentV") == 6)
        {
            LeftBtn.SetActive(true);
            RightBtn.SetActive(true);
            VehicleInfoText.GetComponent<Text>().text = string.Empty; ;
            SelectVehicleBtn.interactable = true;
            SelectVehicleBtnImage.color = Color.white;
            SelectVehicleBtnLockImage.enabled = false;
            VehicleInfoText.SetActive(true);
            VehicleShowing = 6;
        }
        else if (PlayerPrefs.GetInt("CurrentV") == 7)
        {
            LeftBtn.SetActive(true);
            RightBtn.SetActive(true);
            VehicleInfoText.GetComponent<Text>().text = string.Empty;
            SelectVehicleBtn.interactable = true;
            SelectVehicleBtnImage.color = Color.white;
            SelectVehicleBtnLockImage.enabled = false;
            VehicleInfoText.SetActive(true);
            VehicleShowing = 7;
        }
        else if (PlayerPrefs.GetInt("CurrentV") == 8)
        {
            LeftBtn.SetActive(true);
            RightBtn.SetActive(false);
            VehicleInfoText.GetComponent<Text>().text = string.Empty; ;
            SelectVehicleBtn.interactable = true;
            SelectVehicleBtnImage.color = Color.white;
            SelectVehicleBtnLockImage.enabled = false;
            VehicleInfoText.SetActive(true);
            VehicleShowing = 8;
        }
        // Gray marks sound as on here, matching SoundOnOff; AudioListener.pause silences or
        // resumes all audio globally.
        if (PlayerPrefs.GetString("Sound").Equals("On"))
        {
            AudioListener.pause = false;
            SoundImage.color = Color.gray;

        }
        else if (PlayerPrefs.GetString("Sound").Equals("Off"))
        {

            AudioListener.pause = true;
            SoundImage.color = Color.white;
        }


        // GetInt returns 0 when "Level" was never saved, so on a first run no challenge buttons
        // are enabled by this loop.
        for (int x = 0; x < PlayerPrefs.GetInt("Level"); x++)
        {
            LevelsBtns[x].interactable = true;
        }


    }
    /// <summary>
    /// Runs after Awake. It shows the purchase button while ads are active; once they have been
    /// removed it hides the banner instead.
    /// </summary>
    void Start()
    {

        if (!GameManager.Instance.IsAdRemoved())
        {
            IAPButton.SetActive(true);
        }
        else
        {
            AdsManager.Instance.HideBanner();
            
        }

    }

    /// <summary>
    /// Back navigation keyed by string: "Main" returns from vehicle selection to the main panel,
    /// and "VSelection" returns from the challenge list to vehicle selection. Any other string does
    /// nothing.
    /// </summary>
    public void BackTo(string bto)
    {
        if (bto.Equals("Main"))
        {

            MainPanel.SetActive(true);
            VehicleSelectionPanel.SetActive(false);


        }
        else if (bto.Equals("VSelection"))
        {

            VehicleSelectionPanel.SetActive(true);
            ChallengePanel.SetActive(false);



        }


    }

    /// <summary>
    /// First forward step: from the main panel to vehicle selection.
    /// </summary>
    public void OnPlayPressed()
    {

        VehicleSelectionPanel.SetActive(true);
        MainPanel.SetActive(false);
    }

    /// <summary>
    /// Second forward step: from vehicle selection to the challenge list, where LoadLevel is
    /// reached.
    /// </summary>
    public void OnVehicleSelected()
    {

        VehicleSelectionPanel.SetActive(false);
        ChallengePanel.SetActive(true);

    }

    /// <summary>
    /// Hides the challenge list, shows the loading overlay and records the chosen level in the
    /// static GameManager.Level so it is still readable after the scene change.
    /// </summary>
    public void LoadLevel(int Level)
    {
        ChallengePanel.SetActive(false);
        this.Loading.SetActive(true);
        GameManager.Level = Level;
        // The coroutine is started by its name as a string, so renaming Load without updating this
        // string stops the scene from ever loading.
        StartCoroutine("Load");
    }
    /// <summary>
    /// Waits half a second so the loading overlay is visible. Unless ads were removed, it then
    /// shows an interstitial and waits one more second before loading the gameplay scene.
    /// </summary>
    IEnumerator Load()
    {
        yield return new WaitForSeconds(0.5f);

        // The ad check is repeated here rather than cached from Start, so a purchase completed
        // while on the menu is taken into account.
        if (!GameManager.Instance.IsAdRemoved())
        {
            AdsManager.Instance.ShowInterstitial();
            yield return new WaitForSeconds(1);
        }

        // Loads "Play" on its own, replacing the menu scene; that scene name must exist in the
        // build settings.
        SceneManager.LoadScene("Play");
    }

    /// <summary>
    /// Toggles the settings holder open and closed. The button is tinted gray while the holder is
    /// open, and the flag keeps the panel and the tint in step.
    /// </summary>
    public void OnSettingClick()
    {

        if (!IsSettingsHolderOn)
        {
            SettingsHolder.SetActive(true);
            SettingsBtnImage.color = Color.gray;
            IsSettingsHolderOn = true;
        }
        else if (IsSettingsHolderOn)
        {
            SettingsHolder.SetActive(false);
            SettingsBtnImage.color = Color.white;
            IsSettingsHolderOn = false;
        }
    }

    /// <summary>
    /// Called by the arrow buttons with delta -1 or +1. It shows the new vehicle and its colour
    /// buttons, and then checks whether the saved "Level" has unlocked it. Vehicle n, for n from 2
    /// to 8, needs Level greater than n+1. With Level 5, vehicle 3 (needs more than 4) is
    /// selectable, but vehicle 4 (needs more than 5) shows its lock message.
    /// </summary>
    public void LeftRight(int delta)
    {
        VehicleShowing += delta;
        // Vehicle 1 needs no progress, so it is always selectable and saved as current as soon as
        // it is shown.
        if (VehicleShowing == 1)
        {
            SelectVehicleBtn.interactable = true;
            SelectVehicleBtnImage.color = Color.white;
            SelectVehicleBtnLockImage.enabled = false;
            LeftBtn.SetActive(false);
            colorhandler.SetColorBtnImage(1);
            activevehicle.ShowingVehicle(1);
            VehicleInfoText.GetComponent<Text>().text = string.Empty; ;
            VehicleInfoText.SetActive(false);
            PlayerPrefs.SetInt("CurrentV", 1);
        }
        else if (VehicleShowing == 2)
        {
            LeftBtn.SetActive(true);
            RightBtn.SetActive(true);
            colorhandler.SetColorBtnImage(2);
            activevehicle.ShowingVehicle(2);
            // While locked, the select button is disabled and "CurrentV" is not written, so the
            // last unlocked vehicle stays the saved one even while a locked one is on screen.
            if (PlayerPrefs.GetInt("Level") <= 3)
            {
                VehicleInfoText.GetComponent<Text>().text = "Clear Challenge 3 To Play With This Beautiful Super Car";
                SelectVehicleBtn.interactable = false;
                SelectVehicleBtnImage.color = Color.gray;
                SelectVehicleBtnLockImage.enabled = true;
            }
            else
            {
                VehicleInfoText.GetComponent<Text>().text = string.Empty; ;
                SelectVehicleBtn.interactable = true;
                SelectVehicleBtnImage.color = Color.white;
                SelectVehicleBtnLockImage.enabled = false;
                // Writing "CurrentV" here, rather than in OnVehicleSelected, makes simply browsing
                // to an unlocked vehicle enough to save it.
                PlayerPrefs.SetInt("CurrentV", 2);
            }
            VehicleInfoText.SetActive(true);
        }
        else if (VehicleShowing == 3)
        {
            LeftBtn.SetActive(true);
            RightBtn.SetActive(true);
            colorhandler.SetColorBtnImage(3);
            activevehicle.ShowingVehicle(3);
            if (PlayerPrefs.GetInt("Level") <= 4)
            {
                VehicleInfoText.GetComponent<Text>().text = "Clear Challenge 4 To Play With This 6x6 Wheeler";
                SelectVehicleBtn.interactable = false;
                SelectVehicleBtnImage.color = Color.gray;
                SelectVehicleBtnLockImage.enabled = true;
            }
            else
            {
                VehicleInfoText.GetComponent<Text>().text = string.Empty;
                SelectVehicleBtn.interactable = true;
                SelectVehicleBtnImage.color = Color.white;
                SelectVehicleBtnLockImage.enabled = false;
                PlayerPrefs.SetInt("CurrentV", 3);
            }
            VehicleInfoText.SetActive(true);
        }
        else if (VehicleShowing == 4)
        {

            LeftBtn.SetActive(true);
            RightBtn.SetActive(true);
            colorhandler.SetColorBtnImage(4);
            activevehicle.ShowingVehicle(4);
            if (PlayerPrefs.GetInt("Level") <= 5)
            {
                VehicleInfoText.GetComponent<Text>().text = "Clear Challenge 5 To Play With This Tractor";
                SelectVehicleBtn.interactable = false;
                SelectVehicleBtnImage.color = Color.gray;
                SelectVehicleBtnLockImage.enabled = true;
            }
            else
            {
                VehicleInfoText.GetComponent<Text>().text = string.Empty;
                SelectVehicleBtn.interactable = true;
                SelectVehicleBtnImage.color = Color.white;
                SelectVehicleBtnLockImage.enabled = false;
                PlayerPrefs.SetInt("CurrentV", 4);
            }
            VehicleInfoText.SetActive(true);
        }
        else if (VehicleShowing == 5)
        {

            LeftBtn.SetActive(true);
            RightBtn.SetActive(true);
            colorhandler.SetColorBtnImage(5);
            activevehicle.ShowingVehicle(5);
            if (PlayerPrefs.GetInt("Level") <= 6)
            {
                VehicleInfoText.GetComponent<Text>().text = "Clear Challenge 6 To Play With This Mini Car";
                SelectVehicleBtn.interactable = false;
                SelectVehicleBtnImage.color = Color.gray;
                SelectVehicleBtnLockImage.enabled = true;
            }
            else
            {
                VehicleInfoText.GetComponent<Text>().text = string.Empty;
                SelectVehicleBtn.interactable = true;
                SelectVehicleBtnImage.color = Color.white;
                SelectVehicleBtnLockImage.enabled = false;
                PlayerPrefs.SetInt("CurrentV", 5);
            }
            VehicleInfoText.SetActive(true);
        }
        else if (VehicleShowing == 6)
        {

            LeftBtn.SetActive(true);
            RightBtn.SetActive(true);
            colorhandler.SetColorBtnImage(6);
            activevehicle.ShowingVehicle(6);
            if (PlayerPrefs.GetInt("Level") <= 7)
            {
                VehicleInfoText.GetComponent<Text>().text = "Clear Challenge 7 To Play With This Police Car";
                SelectVehicleBtn.interactable = false;
                SelectVehicleBtnImage.color = Color.gray;
                SelectVehicleBtnLockImage.enabled = true;
            }
            else
            {
                VehicleInfoText.GetComponent<Text>().text = string.Empty;
                SelectVehicleBtn.interactable = true;
                SelectVehicleBtnImage.color = Color.white;
                SelectVehicleBtnLockImage.enabled = false;
                PlayerPrefs.SetInt("CurrentV", 6);
            }
            VehicleInfoText.SetActive(true);
        }
        else if (VehicleShowing == 7)
        {
            LeftBtn.SetActive(true);
            RightBtn.SetActive(true);
            colorhandler.SetColorBtnImage(7);
            activevehicle.ShowingVehicle(7);
            if (PlayerPrefs.GetInt("Level") <= 8)
            {
                VehicleInfoText.GetComponent<Text>().text = "Clear Challenge 8 To Play With This Super Car";
                SelectVehicleBtn.interactable = false;
                SelectVehicleBtnImage.color = Color.gray;
                SelectVehicleBtnLockImage.enabled = true;
            }
            else
            {
                VehicleInfoText.GetComponent<Text>().text = string.Empty;
                SelectVehicleBtn.interactable = true;
                SelectVehicleBtnImage.color = Color.white;
                SelectVehicleBtnLockImage.enabled = false;
                PlayerPrefs.SetInt("CurrentV", 7);
            }
            VehicleInfoText.SetActive(true);
        }
        else if (VehicleShowing == 8)
        {
            // At the last vehicle the right arrow is hidden, so VehicleShowing cannot move past 8.
            RightBtn.SetActive(false);
            colorhandler.SetColorBtnImage(8);
            activevehicle.ShowingVehicle(8);
            if (PlayerPrefs.GetInt("Level") <= 9)
            {
                VehicleInfoText.GetComponent<Text>().text = "Clear Challenge 9 To Play With This Super Car";
                SelectVehicleBtn.interactable = false;
                SelectVehicleBtnImage.color = Color.gray;
                SelectVehicleBtnLockImage.enabled = true;
            }
            else
            {
                VehicleInfoText.GetComponent<Text>().text = string.Empty;
                SelectVehicleBtn.interactable = true;
                SelectVehicleBtnImage.color = Color.white;
                SelectVehicleBtnLockImage.enabled = false;
                PlayerPrefs.SetInt("CurrentV", 8);
            }
            VehicleInfoText.SetActive(true);
        }
    }

    /// <summary>
    /// Passes the previewed vehicle's index to colorhandler so the colour change is applied to the
    /// vehicle on screen; indices outside 1..8 do nothing.
    /// </summary>
    public void ChangeVehicleColor()
    {
        if (VehicleShowing == 1)
        {
            colorhandler.ChangeColor(1);
        }
        else if (VehicleShowing == 2)
        {
            colorhandler.ChangeColor(2);
        }
        else if (VehicleShowing == 3)
        {
            colorhandler.ChangeColor(3);
        }
        else if (VehicleShowing == 4)
        {
            colorhandler.ChangeColor(4);
        }
        else if (VehicleShowing == 5)
        {
            colorhandler.ChangeColor(5);
        }
        else if (VehicleShowing == 6)
        {
            colorhandler.ChangeColor(6);
        }
        else if (VehicleShowing == 7)
        {
            colorhandler.ChangeColor(7);
        }
        else if (VehicleShowing == 8)
        {
            colorhandler.ChangeColor(8);
        }
    }

    /// <summary>
    /// Called by the mode arrows with -1 or +1. It steps CurrentMode, then applies the matching RCC
    /// behaviour type, saves the mode name for Awake and shows that mode's indicator. The mode
    /// buttons are switched on or off only at steps 1, 2, 5 and 6; steps 3 and 4 leave them as they
    /// were.
    /// </summary>
    public void DrivingMode(int upordown)
    {
        CurrentMode += upordown;

        // A CurrentMode outside 1..6 matches no branch, so nothing is applied or saved for that
        // step.
        if (CurrentMode == 1)
        {
            ModeUpBtn.SetActive(false);
            RCC_Settings.Instance.behaviorType = RCC_Settings.BehaviorType.Custom;
            PlayerPrefs.SetString("DrivingMode", "Default");
            OnCurrentModeImage(true, false, false, false, false, false);

        }
        else if (CurrentMode == 2)
        {

            ModeUpBtn.SetActive(true);
            RCC_Settings.Instance.behaviorType = RCC_Settings.BehaviorType.Racing;
            PlayerPrefs.SetString("DrivingMode", "Racing");
            OnCurrentModeImage(false, true, false, false, false, false);

        }
        else if (CurrentMode == 3)
        {

            RCC_Settings.Instance.behaviorType = RCC_Settings.BehaviorType.Fun;
            PlayerPrefs.SetString("DrivingMode", "Fun");
            OnCurrentModeImage(false, false, true, false, false, false);

        }
        else if (CurrentMode == 4)
        {

            RCC_Settings.Instance.behaviorType = RCC_Settings.BehaviorType.Drift;
            PlayerPrefs.SetString("DrivingMode", "Drift");
            OnCurrentModeImage(false, false, false, true, false, false);

        }
        else if (CurrentMode == 5)
        {

            ModeDownBtn.SetActive(true);
            RCC_Settings.Instance.behaviorType = RCC_Settings.BehaviorType.Simulator;
            PlayerPrefs.SetString("DrivingMode", "Simulator");
            OnCurrentModeImage(false, false, false, false, true, false);

        }
        else if (CurrentMode == 6)
        {

            ModeDownBtn.SetActive(false);
            RCC_Settings.Instance.behaviorType = RCC_Settings.BehaviorType.SemiArcade;
            PlayerPrefs.SetString("DrivingMode", "SemiArcade");
            OnCurrentModeImage(false, false, false, false, false, true);

        }

    }



    /// <summary>
    /// Shows exactly one mode indicator. Its parameters follow the CurrentMode order (Default,
    /// Racing, Fun, Drift, Simulator, SemiArcade), which differs from the field order: Fun comes
    /// before Drift.
    /// </summary>
    void OnCurrentModeImage(bool Def, bool racing, bool fun, bool drift, bool simu, bool semi)
    {
        DefaultMode.SetActive(Def);
        RacingMode.SetActive(racing);
        FunMode.SetActive(fun);
        DriftingMode.SetActive(drift);
        SimulationMode.SetActive(simu);
        SemiArcadeMode.SetActive(semi);
    }

    /// <summary>
    /// Applies a steering choice from a button, saves it and makes the chosen button
    /// non-interactable so it cannot be picked twice.
    /// </summary>
    public void DrivingControl(string Control)
    {
        // The button passes "Acc" but "Acceleration" is what gets saved, because Awake compares
        // against "Acceleration".
        if (Control.Equals("Acc"))
        {
            PlayerPrefs.SetString("DrivingControl", "Acceleration");
            AccelerationBtn.interactable = false;
            SteeringBtn.interactable = true;
            ArrowsBtn.interactable = true;
            RCC_Settings.instance.useAccelerometerForSteering = true;
            RCC_Settings.instance.useSteeringWheelForSteering = false;
            AccelerationBtnImg.color = Color.gray;
            SteeringBtnImg.color = Color.white;
            ArrowsBtnImg.color = Color.white;
        }
        else if (Control.Equals("Steering"))
        {
            PlayerPrefs.SetString("DrivingControl", "Steering");
            AccelerationBtn.interactable = true;
            SteeringBtn.interactable = false;
            ArrowsBtn.interactable = true;
            RCC_Settings.instance.useAccelerometerForSteering = false;
            RCC_Settings.instance.useSteeringWheelForSteering = true;
            AccelerationBtnImg.color = Color.white;
            SteeringBtnImg.color = Color.gray;
            ArrowsBtnImg.color = Color.white;
        }
        else if (Control.Equals("Arrows"))
        {
            PlayerPrefs.SetString("DrivingControl", "Arrows");
            AccelerationBtn.interactable = true;
            SteeringBtn.interactable = true;
            ArrowsBtn.interactable = false;
            RCC_Settings.instance.useAccelerometerForSteering = false;
            RCC_Settings.instance.useSteeringWheelForSteering = false;
            AccelerationBtnImg.color = Color.white;
            SteeringBtnImg.color = Color.white;
            ArrowsBtnImg.color = Color.gray;
        }
    }

    /// <summary>
    /// Flips sound between on and off and saves the new state. If "Sound" was never saved, neither
    /// string matches and nothing changes.
    /// </summary>
    public void SoundOnOff()
    {

        if (PlayerPrefs.GetString("Sound").Equals("On"))
        {
            AudioListener.pause = true;
            SoundImage.color = Color.white;
            PlayerPrefs.SetString("Sound", "Off");
        }
        else if (PlayerPrefs.GetString("Sound").Equals("Off"))
        {
            AudioListener.pause = false;
            SoundImage.color = Color.gray;
            PlayerPrefs.SetString("Sound", "On");
        }

    }

    /// <summary>
    /// Opens the game's store listing through the platform URL handler.
    /// </summary>
    public void RateUs()
    {

        Application.OpenURL("market://details?id=com.sampledev.android.xtreme.challenges");
    }

    /// <summary>
    /// Opens the developer's store page in the platform URL handler.
    /// </summary>
    public void MoreGames()
    {

        Application.OpenURL("https://play.google.com/store/apps/developer?id=Sample+Dev");
    }

    /// <summary>
    /// Opens the privacy page in the platform URL handler.
    /// </summary>
    public void Privacy()
    {

        Application.OpenURL("https://sites.google.com/view/sampledevprivacy");
    }

    /// <summary>
    /// Opens the Android share sheet with a plain-text subject and a store link in the body. It
    /// calls into Java through AndroidJavaClass and AndroidJavaObject, which exist only in Android
    /// player builds.
    /// </summary>
    public void shareText()
    {

        var subject = "xtreme challenges";

        var body = "https://play.google.com/store/apps/details?id=com.sampledev.android.xtreme.challenges";

        // The Intent class supplies the static ACTION_SEND, EXTRA_SUBJECT and EXTRA_TEXT
        // constants; the Intent instance carries the action, the MIME type and the extras.
        var intentClass = new AndroidJavaClass("android.content.Intent");
        var intentObject = new AndroidJavaObject("android.content.Intent");

        intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));

        intentObject.Call<AndroidJavaObject>("setType", "text/plain");


        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), subject);

        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), body);

        // The intent has to be started from Unity's running activity, which is read from the
        // UnityPlayer class's static currentActivity field.
        var unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");

        var currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");


        currentActivity.Call("startActivity", intentObject);



    }



    /// <summary>
    /// Starts the non-consumable purchase. Its result is read back through GameManager.IsAdRemoved
    /// in Start and in Load.
    /// </summary>
    public void RemoveAds()
    {

        IAPPurchaserManager.Instance.BuyNonConsumable();
    }
    /// <summary>
    /// Each call increments the counter. Only the call that brings it to exactly 10 saves "Level"
    /// as 33; later calls pass 10 and write nothing.
    /// </summary>
    public void UnlockAll()

    {
        unlockall = unlockall + 1;
         
        // The new Level gates vehicles in LeftRight straight away, but challenge buttons are
        // enabled only in Awake, so they change the next time the menu loads.
        if(unlockall == 10)
        {
            PlayerPrefs.SetInt("Level", 33);
           
            
        }

    }
}
