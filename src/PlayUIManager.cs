/*
 * Runs one timed challenge. Awake turns on the challenge object for GameManager.Level, and Start
 * sets that level's time limit and launches the Timer coroutine. The countdown ends in
 * OnChallengeFailed unless OnChallengeComplete stops it first. Complete and Fail are the two
 * endings: each is skipped once the other's panel is showing, shows an ad unless ads are removed,
 * and then opens its result panel. Pause and resume stop and restart Timer by name; the remaining
 * seconds stay in LevelTime, so the count carries over.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PlayUIManager : MonoBehaviour
{
    public GameObject IAPButton;
    public GameObject[] ChallengesLevels;
    public GameObject[] Ads;
    public GameObject PlayPanel;
    public GameObject PausePanel;
    public GameObject ChallengeCompletePanel;
    public GameObject ChallengeFailPanel;
    public GameObject NextBtn;
    public GameObject LoadingPanel;
    public Text SecondsText;
    public Text MinsText;
    public AudioSource TicTocSfx;
    public AudioSource GameOverSfx;
    public GameObject EightPoolHolderImage;
    public GameObject[] EightPoolBallsImages;

    /// <summary>
    /// Seconds left. Levels that Start doesn't list keep this default of 50.
    /// </summary>
    int LevelTime = 50;
    int BallsPocketed = 0;
    /// <summary>
    /// Index into Ads of the ad object last shown, so a later step can hide that same object.
    /// </summary>
    int AdNmbr;

    private void Awake()
    {
        // Levels are 1-based, so level 1 uses ChallengesLevels[0]. timeScale is reset here because
        // it carries over scene loads, and pausing or finishing leaves it slowed.
        ChallengesLevels[GameManager.Level - 1].SetActive(true);
        Time.timeScale = 1;

        if (GameManager.Instance.IsAdRemoved())
        {
            AdsManager.Instance.HideBanner();
        }
    }
    void Start()
    {
        SoundManager.SoundManagerInstance.Volume(.25f);

        // Each level gets its own limit in seconds. Levels 3, 12 and 19 also show the pool-ball
        // tray that Handle8PoolBalls empties.
        if (GameManager.Level == 1)
        {
            LevelTime = 150;
        }
        else if (GameManager.Level == 2)
        {
            LevelTime = 180;
        }
        else if (GameManager.Level == 3)
        {
            LevelTime = 300;
            EightPoolHolderImage.SetActive(true);
        }
        else if (GameManager.Level == 4)
        {
            LevelTime = 100;
        }
        else if (GameManager.Level == 5)
        {
            LevelTime = 90;
        }
        else if (GameManager.Level == 6)
        {
            LevelTime = 60;
        }
        else if (GameManager.Level == 7)
        {
            LevelTime = 40;
        }
        else if (GameManager.Level == 8)
        {
            LevelTime = 90;
        }
        else if (GameManager.Level == 9)
        {
            LevelTime = 150;
        }
        else if (GameManager.Level == 10)
        {
            LevelTime = 200;
        }
        else if (GameManager.Level == 11)
        {
            LevelTime = 180;
        }
        else if (GameManager.Level == 12)
        {
            LevelTime = 170;
            EightPoolHolderImage.SetActive(true);
        }
        else if (GameManager.Level == 13)
        {
            LevelTime = 60;
        }
        else if (GameManager.Level == 14)
        {
            LevelTime = 100;
        }
        else if (GameManager.Level == 15)
        {
            LevelTime = 300;
        }
        else if (GameManager.Level == 16)
        {
            LevelTime = 120;
        }
        else if (GameManager.Level == 17)
        {
            LevelTime = 40;
        }
        else if (GameManager.Level == 18)
        {
            LevelTime = 140;
        }
        else if (GameManager.Level == 19)
        {
            LevelTime = 240;
            EightPoolHolderImage.SetActive(true);
        }
        else if (GameManager.Level == 20)
        {
            LevelTime = 130;
        }
        else if (GameManager.Level == 21)
        {
            LevelTime = 120;
        }
        else if (GameManager.Level == 22)
        {
            LevelTime = 35;
        }
        else if (GameManager.Level == 23)
        {
            LevelTime = 110;
        }
        else if (GameManager.Level == 24)
        {
            LevelTime = 50;
        }
        else if (GameManager.Level == 25)
        {
            LevelTime = 25;
        }
        else if (GameManager.Level == 26)
        {
            LevelTime = 180;
        }
        else if (GameManager.Level == 27)
        {
            LevelTime = 30;
        }
        else if (GameManager.Level == 28)
        {
            LevelTime = 20;
        }
        else if (GameManager.Level == 29)
        {
            LevelTime = 110;
        }
        else if (GameManager.Level == 30)
        {
            LevelTime = 50;
        }
        else if (GameManager.Level == 31)
        {
            LevelTime = 100;
        }
        else if (GameManager.Level == 32)
        {
            LevelTime = 500;
        }
        else if (GameManager.Level == 33)
        {
            LevelTime = 1000;
        }
        // The limit is shown as minutes and seconds: 150 gives MinsText "02" and SecondsText "30",
        // and 1000 gives "16" and "40".
        SecondsText.text = (LevelTime % 60).ToString("00");
        MinsText.text = ((LevelTime / 60) % 60).ToString("00");

        // Started by name so that OnPause, OnResume and the endings can stop and restart it with
        // the string overloads.
        StartCoroutine("Timer");
    }

    IEnumerator Timer()
    {
        while (LevelTime > 0)
        {
            // These are scaled seconds, so slowing timeScale slows the countdown too; at the pause
            // scale of 0.0001 the countdown almost halts.
            yield return new WaitForSeconds(1);
            LevelTime--;
            SecondsText.text = (LevelTime % 60).ToString("00");
            MinsText.text = ((LevelTime / 60) % 60).ToString("00");
            // The ticking sound starts once, at ten seconds left, and runs until the timer loop
            // ends or the challenge is completed or failed.
            if (LevelTime == 10)
            {
                TicTocSfx.Play();
            }
        }
        // Reached only when the count hits zero; stopping the timer by name ends it before this
        // point.
        TicTocSfx.Stop();
        PlayPanel.SetActive(false);
        OnChallengeFailed();

    }

    /// <summary>
    /// Slows time almost to a stop rather than to zero, and shows a random entry of Ads on the
    /// pause panel. The purchase button and a Unity ad appear only while ads aren't removed.
    /// </summary>
    public void OnPause()
    {
        StopCoroutine("Timer");
        Time.timeScale = 0.0001f;
        AdNmbr = Random.Range(0, Ads.Length);
        Ads[AdNmbr].SetActive(true);
        PlayPanel.SetActive(false);
        PausePanel.SetActive(true);
        if (!GameManager.Instance.IsAdRemoved())
        {
            IAPButton.SetActive(true);
            AdsManager.Instance.ShowUnityAd();
        }

    }

    public void OnResume()
    {
        IAPButton.SetActive(false);
        Time.timeScale = 1f;
        // The new coroutine resumes from the saved count because LevelTime is a field.
        StartCoroutine("Timer");
        Ads[AdNmbr].SetActive(false);
        PlayPanel.SetActive(true);
        PausePanel.SetActive(false);
    }

    public void OnChallengeComplete()
    {
        // Does nothing once the fail panel is up, so a late win can't override a loss.
        if (!ChallengeFailPanel.activeInHierarchy)
        {
            StopCoroutine("Timer");
            TicTocSfx.Stop();
            // Progress advances only when the highest unlocked level is beaten: with "Level" saved
            // as 5, winning level 5 saves 6, while replaying level 3 saves nothing. Level 33 is
            // the last, so its Next button is hidden instead.
            if (GameManager.Level == PlayerPrefs.GetInt("Level"))
            {
                if (GameManager.Level != 33)
                {
                    PlayerPrefs.SetInt("Level", GameManager.Level + 1);
                }
                else if (GameManager.Level == 33)
                {
                    NextBtn.SetActive(false);
                }
            }
            StartCoroutine("Complete");
        }

    }

    IEnumerator Complete()
    {
        LoadingPanel.SetActive(true);
        // Uses realtime waits, because the caller may have slowed timeScale to 0.1.
        yield return new WaitForSecondsRealtime(1);
        if (!GameManager.Instance.IsAdRemoved())
        {
            AdsManager.Instance.ShowUnityRewardedAd();
            yield return new WaitForSecondsRealtime(1);
        }

        LoadingPanel.SetActive(false);
        // Hides the ad shown at pause, or Ads[0] if there was no pause, then picks a new random
        // one for the result panel.
        Ads[AdNmbr].SetActive(false);
        AdNmbr = Random.Range(0, Ads.Length);
        Ads[AdNmbr].SetActive(true);
        ChallengeCompletePanel.SetActive(true);
        if (!GameManager.Instance.IsAdRemoved())
        {
            IAPButton.SetActive(true);
        }


    }

    public void OnChallengeFailed()
    {
        // Mirrors OnChallengeComplete's guard: ignored once the complete panel is showing.
        if (!ChallengeCompletePanel.activeInHierarchy)
        {
            StopCoroutine("Timer");
            TicTocSfx.Stop();
            GameOverSfx.Play();
            StartCoroutine("Fail");
        }
    }

    IEnumerator Fail()
    {
        LoadingPanel.SetActive(true);
        yield return new WaitForSecondsRealtime(1);
        if (!GameManager.Instance.IsAdRemoved())
        {
            // A failure shows an interstitial, where a completion shows a rewarded ad.
            AdsManager.Instance.ShowInterstitial();
            yield return new WaitForSecondsRealtime(1);
        }
        LoadingPanel.SetActive(false);
        Ads[AdNmbr].SetActive(false);
        AdNmbr = Random.Range(0, Ads.Length);
        Ads[AdNmbr].SetActive(true);
        ChallengeFailPanel.SetActive(true);
        if (!GameManager.Instance.IsAdRemoved())
        {
            IAPButton.SetActive(true);
        }

    }

    public void ChangeCamera()
    {
        // Looks up the handler in the scene on each press instead of caching it.
        PlayerCameraHandler _playerCameraHandler = (PlayerCameraHandler)FindObjectOfType(typeof(PlayerCameraHandler));
        _playerCameraHandler.ChangeCamera();
    }

    public void OnRestart()
    {
        // Reloading the Play scene runs Awake and Start again, so the same GameManager.Level is
        // set up from scratch.
        SceneManager.LoadScene("Play");
    }

    public void OnMainAndNext()
    {
        SceneManager.LoadScene("Loading");
    }

    public void RateUs()
    {
        Application.OpenURL("market://details?id=com.example.challenge.game");

    }
    public void MoreGames()
    {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Developer");
    }

    public void Handle8PoolBalls(string ballno)
    {
        // Every call counts, even a name outside 1 to 15. A ball number maps to tray image number
        // minus 1, so "8" hides EightPoolBallsImages[7].
        BallsPocketed++;
        if (ballno.Equals("1"))
        {
            EightPoolBallsImages[0].SetActive(false);
        }
        else if (ballno.Equals("2"))
        {
            EightPoolBallsImages[1].SetActive(false);
        }
        else if (ballno.Equals("3"))
        {
            EightPoolBallsImages[2].SetActive(false);
        }
        else if (ballno.Equals("4"))
        {
            EightPoolBallsImages[3].SetActive(false);
        }
        else if (ballno.Equals("5"))
        {
            EightPoolBallsImages[4].SetActive(false);
        }
        else if (ballno.Equals("6"))
        {
            EightPoolBallsImages[5].SetActive(false);
        }
        else if (ballno.Equals("7"))
        {
            EightPoolBallsImages[6].SetActive(false);
        }
        else if (ballno.Equals("8"))
        {
            EightPoolBallsImages[7].SetActive(false);
        }
        else if (ballno.Equals("9"))
        {
            EightPoolBallsImages[8].SetActive(false);
        }
        else if (ballno.Equals("10"))
        {
            EightPoolBallsImages[9].SetActive(false);
        }
        else if (ballno.Equals("11"))
        {
            EightPoolBallsImages[10].SetActive(false);
        }
        else if (ballno.Equals("12"))
        {
            EightPoolBallsImages[11].SetActive(false);
        }
        else if (ballno.Equals("13"))
        {
            EightPoolBallsImages[12].SetActive(false);
        }
        else if (ballno.Equals("14"))
        {
            EightPoolBallsImages[13].SetActive(false);
        }
        else if (ballno.Equals("15"))
        {
            EightPoolBallsImages[14].SetActive(false);
        }
        // The win depends on the count of pocketed balls, not on which images are hidden; time is
        // slowed to 0.1 before completing.
        if (BallsPocketed == 15)
        {
            PlayPanel.SetActive(false);
            Time.timeScale = 0.1f;
            OnChallengeComplete();
        }
    }
    public void Tough()
    {
        Application.OpenURL("market://details?id=com.example.game.one");
    }
    public void White()
    {
        Application.OpenURL("market://details?id=com.example.game.two");
    }
    public void Cargo1()
    {
        Application.OpenURL("market://details?id=com.example.game.three");
    }
    public void Cargo2()
    {
        Application.OpenURL("market://details?id=com.example.game.four");
    }
    public void Cargo3()
    {
        Application.OpenURL("market://details?id=com.example.game.five");
    }
    public void Jetski()
    {
        Application.OpenURL("market://details?id=com.example.game.six");
    }
    public void CargoTractorTrolley()
    {
        Application.OpenURL("market://details?id=com.example.game.seven");
    }

    public void RemoveAds()
    {
        IAPPurchaserManager.Instance.BuyNonConsumable();
    }
}
