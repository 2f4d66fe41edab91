/*
 * Places the player at the current level's spawn transform and reacts to the triggers it enters. A
 * trigger tagged GameOver switches to a pulled-back RCC camera view, disables that camera script
 * and fails the challenge; one tagged Point advances the checkpoints in PointsHandler.
 */
using UnityEngine;

public class Player : MonoBehaviour
{
    public Transform[] PlayerLevelPosition;
    private PointsHandler ph;

    // Use this for initialization
    void Start()
    {
        // Spawn points are indexed by level minus 1, so level 1 uses PlayerLevelPosition[0].
        transform.position = PlayerLevelPosition[GameManager.Level - 1].transform.position;
        transform.rotation = PlayerLevelPosition[GameManager.Level - 1].transform.rotation;
        ph = (PointsHandler)FindObjectOfType(typeof(PointsHandler));
    }
    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("GameOver"))
        {
            // Disabling the trigger's collider makes it fire only once, so the fail path can't run
            // twice.
            other.GetComponent<BoxCollider>().enabled = false;
            GetComponent<PlayerCameraHandler>().gameovercamerachange();
            RCC_Camera camera = (RCC_Camera)FindObjectOfType(typeof(RCC_Camera));
            camera.distance = 100;
            camera.height = 50;
            camera.enabled = false;
            PlayUIManager _playUIManager = (PlayUIManager)FindObjectOfType(typeof(PlayUIManager));
            _playUIManager.PlayPanel.SetActive(false);
            _playUIManager.OnChallengeFailed();
        }
        else if (other.CompareTag("Point"))
        {
            // The same one-shot rule, so each checkpoint counts once.
            other.GetComponent<BoxCollider>().enabled = false;
            ph.UpdatePoint();
        }
    }

}
