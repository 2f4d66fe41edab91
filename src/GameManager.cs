/*
 * Keeps one persistent manager that fills in default player preferences and an ad-removal flag
 * file on first run. Awake on the first instance registers it, keeps it across scene loads, and
 * writes defaults only for missing keys. These cover driving mode, controls, current vehicle, each
 * vehicle's colour index, level and sound. RemoveAds sets the file's flag to true and IsAdRemoved
 * reads it back; both use a single boolean through BinaryWriter and BinaryReader.
 */
using UnityEngine;
using System.IO;

public class GameManager : MonoBehaviour
{
    
    /// <summary>
    /// Static fields live independently of any GameManager object; Level starts at 1 whatever the
    /// Level preference holds.
    /// </summary>
    public static int Level=1;
    private static GameManager GMinstance;

    public static string IsGameLoaded = "Yes";

    public static int ShowAd;

    /// <summary>
    /// Creates a GameManager object when none has registered; its Awake runs during AddComponent
    /// and performs the same setup.
    /// </summary>
    public static GameManager Instance
    {
        get
        {
            if (GMinstance == null)
            {
                GMinstance = new GameObject("GameManager").AddComponent<GameManager>();
                Debug.Log("Instance is null new added");
            }
            return GMinstance;
        }
    }
    private void Awake()
    {

        if (GMinstance)
        {
            DestroyImmediate(gameObject);
        }
        else
        {
            GMinstance = this;
            DontDestroyOnLoad(gameObject);
            Debug.Log("New Manager");

            if (!PlayerPrefs.HasKey("DrivingMode"))
            {
                PlayerPrefs.SetString("DrivingMode", "Default");

            }
            if (!PlayerPrefs.HasKey("DrivingControl"))
            {
                PlayerPrefs.SetString("DrivingControl", "Arrows");

            }
            if (!PlayerPrefs.HasKey("CurrentV"))
            {
                PlayerPrefs.SetInt("CurrentV", 1);

            }
            // Default indices 0 to 7 give each vehicle a different entry of
            // ColorHandler.VehicleColors until the player rerolls.
            if (!PlayerPrefs.HasKey("V1Color"))
            {
                PlayerPrefs.SetInt("V1Color", 0);

            }
            if (!PlayerPrefs.HasKey("V2Color"))
            {
                PlayerPrefs.SetInt("V2Color", 1);

            }
            if (!PlayerPrefs.HasKey("V3Color"))
            {
                PlayerPrefs.SetInt("V3Color", 2);

            }
            if (!PlayerPrefs.HasKey("V4Color"))
            {
                PlayerPrefs.SetInt("V4Color", 3);

            }
            if (!PlayerPrefs.HasKey("V5Color"))
            {
                PlayerPrefs.SetInt("V5Color", 4);

            }
            if (!PlayerPrefs.HasKey("V6Color"))
            {
                PlayerPrefs.SetInt("V6Color", 5);

            }
            if (!PlayerPrefs.HasKey("V7Color"))
            {
                PlayerPrefs.SetInt("V7Color", 6);

            }
            if (!PlayerPrefs.HasKey("V8Color"))
            {
                PlayerPrefs.SetInt("V8Color", 7);

            }
            if (!PlayerPrefs.HasKey("Level"))
            {
                PlayerPrefs.SetInt("Level", 1);

            }
            if (!PlayerPrefs.HasKey("Sound"))
            {
                PlayerPrefs.SetString("Sound","On");

            }
        }

        // This check sits outside the else, so it runs on every Awake, including a duplicate that
        // is being destroyed; it creates the file holding false only when the file is absent.
        if (!File.Exists(Application.persistentDataPath + "/ExtremeChallengesData.WelneVex"))
        {
            ExtremeChallenges d = new ExtremeChallenges();
            FileStream file = File.Create(Application.persistentDataPath + "/ExtremeChallengesData.WelneVex");
             d.IsAdsRemoved = false;
            new BinaryWriter(file).Write(d.IsAdsRemoved);
            file.Close();
        }
    }
 /// <summary>
 /// Reads the stored flag, then writes true over it in place; the value read is discarded, so the
 /// result is the same whether the file held true or false, or did not exist.
 /// </summary>
 public void RemoveAds()
    {
        if (File.Exists(Application.persistentDataPath + "/ExtremeChallengesData.WelneVex"))
        {
           
            FileStream file = File.OpenRead(Application.persistentDataPath + "/ExtremeChallengesData.WelneVex");
            ExtremeChallenges d = new ExtremeChallenges();
            d.IsAdsRemoved = new BinaryReader(file).ReadBoolean();
            file.Close();
            d.IsAdsRemoved = true;
            file = File.OpenWrite(Application.persistentDataPath + "/ExtremeChallengesData.WelneVex");
            new BinaryWriter(file).Write(d.IsAdsRemoved);
            file.Close();

        }
        else
        {
            ExtremeChallenges d = new ExtremeChallenges();
            FileStream file = File.Create(Application.persistentDataPath + "/ExtremeChallengesData.WelneVex");
            d.IsAdsRemoved = true;
            new BinaryWriter(file).Write(d.IsAdsRemoved);
            file.Close();
        }
    }
    /// <summary>
    /// Expects the file to exist, which Awake ensures, and returns the single stored boolean.
    /// </summary>
    public bool IsAdRemoved()
    {
        FileStream file = File.OpenRead(Application.persistentDataPath + "/ExtremeChallengesData.WelneVex");
        ExtremeChallenges d = new ExtremeChallenges();
        d.IsAdsRemoved = new BinaryReader(file).ReadBoolean();
        file.Close();
        return d.IsAdsRemoved;
    }
   
}
