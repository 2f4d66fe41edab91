/*
 * Acts as a pocket trigger on the pool table. A ball that enters has its collider disabled so it
 * can't count twice, reports its name to Handle8PoolBalls, and is destroyed. If the player enters,
 * time slows and the challenge fails.
 */
using UnityEngine;

public class TablePockets : MonoBehaviour
{

    private PlayUIManager playuimanager;
	// Use this for initialization
	void Start ()
    {
        playuimanager = (PlayUIManager)FindObjectOfType(typeof(PlayUIManager));
    }
    private void OnTriggerEnter(Collider col)
    {
        if (col.CompareTag("Ball"))
        {
            col.gameObject.GetComponent<SphereCollider>().enabled = false;
            playuimanager.Handle8PoolBalls(col.name);
            Destroy(col.gameObject);
        }
        else if (col.CompareTag("Player"))
        {
            Time.timeScale = 0.1f;
            playuimanager.PlayPanel.SetActive(false);
            playuimanager.OnChallengeFailed();
        }
    }
}
