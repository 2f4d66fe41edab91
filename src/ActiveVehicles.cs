/*
 * Shows the saved vehicle and a random backdrop when the scene starts, and swaps backdrops on
 * request. Awake reads the CurrentV preference and passes values 1 to 8 to ShowingVehicle, which
 * turns on one V group of GameObjects and turns off the groups next to it. Awake then activates a
 * random entry of Levels and stores its index in LevelShowing. Fading, reached through ChangeBg,
 * reads that index to hide the current backdrop before it picks the next one, so LevelShowing has
 * to name the active backdrop at all times.
 */
using UnityEngine;

public class ActiveVehicles : MonoBehaviour
{
    public GameObject[] Levels;

    public GameObject[] V1;
    public GameObject[] V2;
    public GameObject[] V3;
    public GameObject[] V4;
    public GameObject[] V5;
    public GameObject[] V6;
    public GameObject[] V7;
    public GameObject[] V8;
    /// <summary>
    /// Index into Levels of the active backdrop; Awake and Fading write it, and Fading reads it to
    /// switch that backdrop off.
    /// </summary>
    int LevelShowing;
    void Awake()
    {
        // CurrentV is a 1-based vehicle number; a value outside 1 to 8 matches no branch and
        // leaves every vehicle group as it is. That includes 0, which GetInt returns for a missing
        // key.
        if(PlayerPrefs.GetInt("CurrentV") == 1)
        {
            ShowingVehicle(1);
                }
        else if  (PlayerPrefs.GetInt("CurrentV") == 2)
        {
            ShowingVehicle(2);
            }
        else if (PlayerPrefs.GetInt("CurrentV") == 3)
        {
            ShowingVehicle(3);
            }
        else if (PlayerPrefs.GetInt("CurrentV") == 4)
        {
            ShowingVehicle(4);
            }
        else if (PlayerPrefs.GetInt("CurrentV") == 5)
        {
            ShowingVehicle(5);
            }
        else if (PlayerPrefs.GetInt("CurrentV") == 6)
        {
            ShowingVehicle(6);
            }
        else if (PlayerPrefs.GetInt("CurrentV") == 7)
        {
            ShowingVehicle(7);
            }
        else if (PlayerPrefs.GetInt("CurrentV") == 8)
        {
            ShowingVehicle(8);
            }
        // The int overload of Random.Range excludes its upper bound, so with four Levels the index
        // is 0 to 3; the assignment inside the index stores the choice for Fading.
        Levels[LevelShowing = Random.Range(0, Levels.Length)].SetActive(true);
    }
    /// <summary>
    /// Turns on every object in group V&lt;n&gt; and turns off only its neighbours V&lt;n-1&gt; and
    /// V&lt;n+1&gt;, where they exist. Groups further away keep their state; choosing 5, for
    /// example, touches only V4, V5 and V6.
    /// </summary>
    public void ShowingVehicle(int vehiclenumber)
    {
        if (vehiclenumber == 1)
        {
            foreach (GameObject vehicle in V1) { vehicle.SetActive(true); }
            foreach (GameObject vehicle in V2) { vehicle.SetActive(false); }
        }
        else if (vehiclenumber == 2)
        {
            foreach (GameObject vehicle in V2) { vehicle.SetActive(true); }
            foreach (GameObject vehicle in V1) { vehicle.SetActive(false); }
            foreach (GameObject vehicle in V3) { vehicle.SetActive(false); }
        }
        else if (vehiclenumber == 3)
        {
            foreach (GameObject vehicle in V3) { vehicle.SetActive(true); }
            foreach (GameObject vehicle in V4) { vehicle.SetActive(false); }
            foreach (GameObject vehicle in V2) { vehicle.SetActive(false); }
        }
        else if (vehiclenumber == 4)
        {
            foreach (GameObject vehicle in V4) { vehicle.SetActive(true); }
            foreach (GameObject vehicle in V3) { vehicle.SetActive(false); }
            foreach (GameObject vehicle in V5) { vehicle.SetActive(false); }
        }
        else if (vehiclenumber == 5)
        {
            foreach (GameObject vehicle in V5) { vehicle.SetActive(true); }
            foreach (GameObject vehicle in V4) { vehicle.SetActive(false); }
            foreach (GameObject vehicle in V6) { vehicle.SetActive(false); }
        }
        else if (vehiclenumber == 6)
        {
            foreach (GameObject vehicle in V6) { vehicle.SetActive(true); }
            foreach (GameObject vehicle in V5) { vehicle.SetActive(false); }
            foreach (GameObject vehicle in V7) { vehicle.SetActive(false); }
        }
        else if (vehiclenumber == 7)
        {
            foreach (GameObject vehicle in V7) { vehicle.SetActive(true); }
            foreach (GameObject vehicle in V8) { vehicle.SetActive(false); }
            foreach (GameObject vehicle in V6) { vehicle.SetActive(false); }
        }
        else if (vehiclenumber == 8)
        {
            foreach (GameObject vehicle in V8) { vehicle.SetActive(true); }
            foreach (GameObject vehicle in V7) { vehicle.SetActive(false); }
        }
    }
    /// <summary>
    /// Hides the current backdrop and shows a random one, which may be the same index again.
    /// LevelShowing tracks which backdrop is showing.
    /// </summary>
    public void Fading()
    {
        // The old backdrop is hidden first, so if the random pick lands on the same index it is
        // simply shown again.
        Levels[LevelShowing].SetActive(false);
        Levels[LevelShowing = Random.Range(0, Levels.Length)].SetActive(true);
    }
}
