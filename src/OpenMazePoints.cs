/*
 * On start, turns on the one maze point for the current level (levels 7, 14, 18, 21 and 29 map to
 * slots 0 to 4) and always shows the minimap image; any other level shows only the image.
 */
using UnityEngine;

public class OpenMazePoints : MonoBehaviour
{
    public GameObject[] MazePoints;
    public GameObject MiniMapImage;
    // Use this for initialization
    void Start()
    {
        if (GameManager.Level == 7)
        {
            MazePoints[0].SetActive(true);
        }
        else if (GameManager.Level == 14)
        {
            MazePoints[1].SetActive(true);
        }
        else if (GameManager.Level == 18)
        {
            MazePoints[2].SetActive(true);
        }
        else if (GameManager.Level == 21)
        {
            MazePoints[3].SetActive(true);
        }
        else if (GameManager.Level == 29)
        {
            MazePoints[4].SetActive(true);
        }
        MiniMapImage.SetActive(true);
    }



}
