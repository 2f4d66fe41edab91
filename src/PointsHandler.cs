/*
 * Shows the level's checkpoints one at a time, using currentpoint as a 1-based index. Each
 * UpdatePoint hides the current point and shows the next. When no point is left, it hides the last
 * one, slows time to 0.1 and completes the challenge.
 */
using UnityEngine;

public class PointsHandler : MonoBehaviour
{
    public GameObject[] Points;
    int currentpoint = 1;
    // Use this for initialization
    void Start()
    {
        foreach (GameObject points in Points)
        {
            points.SetActive(false);
        }
        Points[currentpoint - 1].SetActive(true);
    }

    public void UpdatePoint()
    {
        // With three points, the first two calls move to points 2 and 3, and the third call
        // completes the challenge.
        if (currentpoint < Points.Length)
        {
            Points[currentpoint - 1].SetActive(false);
            currentpoint++;
            Points[currentpoint - 1].SetActive(true);
        }
        else
        {
            Time.timeScale = 0.1f;
            Points[currentpoint - 1].SetActive(false);
            PlayUIManager _playuimanager = (PlayUIManager)FindObjectOfType(typeof(PlayUIManager));
            _playuimanager.PlayPanel.SetActive(false);
            _playuimanager.OnChallengeComplete();
        }
    }
}
