/*
 * Plays challenges in the Play scene through GameTest's host and checks the clock, spawn point,
 * checkpoints, pool balls, cameras, ads and moving obstacles. Tests reach a level either with
 * PlayLevel from the menu or with StartWithLevelOpen, which seeds the saved Level first. They then
 * pass time with wait commands and make objects touch with meet. Results are read from shown
 * objects, Time.timeScale, PlayerPrefs and printed text. Clock joins the two clock texts, and
 * Until polls in tenths of a second for objects that move on their own.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class PlayTests : GameTest
{
    static string Clock()
    {
        // Gives a string such as "05:00" from the minutes and seconds texts.
        return Part<Text>("MinsText").text + ":" + Part<Text>("SecondsText").text;
    }

    [Fact]
    public void ChallengeStartsWithItsLevelSpawnTimeAndTracker()
    {
        StartWithLevelOpen(3);
        // Level 3 is a pool level, so the eight-ball holder and minimap show, and no maze point is
        // shown.
        Assert.True(Shown("Challenge3") && Shown("EightPoolHolderImage") && Shown("MiniMapImage"));
        Assert.False(Shown("Challenge1") || Enumerable.Range(1, 5).Any(n => Shown("MazePoint" + n)));
        Near(Named("Spawn3").transform.position, Named("Car").transform.position);
        Facing(Named("Spawn3").transform.rotation, Named("Car").transform.rotation);
        Assert.Equal("05:00", Clock());
    }

    [Fact]
    public void LevelTimesSplitIntoMinutesAndSecondsAndMazeLevelsShowTheirPoint()
    {
        StartWithLevelOpen(33);
        // Level 33 runs 1000 s, which the clock shows split as 16 minutes and 40 seconds. It has
        // no pool holder.
        Assert.Equal("16:40", Clock());
        Assert.False(Shown("EightPoolHolderImage"));
        Do("click PauseBtn", "click MainBtn");
        PlayLevel(7);
        // Level 7 runs 40 s and shows its first maze point.
        Assert.Equal("00:40", Clock());
        Assert.True(Shown("MazePoint1"));
    }

    [Fact]
    public void CountdownTicksFromTenSecondsAndFailsAtZero()
    {
        StartWithLevelOpen(28);
        Do("wait 1");
        // Level 28 runs 20 s, so one second in the clock reads 00:19.
        Assert.Equal("00:19", Clock());
        Do("wait 8.6");
        // At 9.6 s in, 10.4 s remain and the tick sound is silent. At 10.1 s, 9.9 s remain and it
        // plays, so ticking starts at ten seconds left.
        Assert.False(Part<AudioSource>("TicTocSfx").isPlaying);
        Do("wait 0.5");
        Assert.True(Part<AudioSource>("TicTocSfx").isPlaying);
        Do("wait 10");
        Assert.Equal("00:00", Clock());
        Assert.True(Part<AudioSource>("GameOverSfx").isPlaying);
        // At zero the game-over sound plays and the play panel hides. The fail panel follows 2.1 s
        // later.
        Assert.False(Shown("PlayPanel"));
        Do("wait 2.1");
        Assert.True(Shown("ChallengeFailPanel"));
    }

    [Fact]
    public void PauseStopsTheClockAndResumeGoesOnFromThere()
    {
        Start();
        PlayLevel(1);
        Do("wait 2");
        string printed = Do("click PauseBtn");
        // Pausing prints a Unity Ads video and shows exactly one of the seven cross-promotion ads.
        Assert.Contains("Unity Ads: video shown", printed);
        Assert.True(Shown("PausePanel") && Shown("IAPButton"));
        Assert.False(Shown("PlayPanel"));
        Assert.Single(Enumerable.Range(1, 7), n => Shown("Ad" + n));
        Assert.Equal(0.0001f, Time.timeScale);
        Do("wait 5");
        // Level 1 starts at 02:30, and two seconds have passed. A time scale of 0.0001 keeps the 5
        // s wait from moving the clock.
        Assert.Equal("02:28", Clock());
        Do("click ResumeBtn");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Shown("PausePanel") || Shown("IAPButton") || Enumerable.Range(1, 7).Any(n => Shown("Ad" + n)));
        Do("wait 1.1");
        // After resuming, 1.1 s takes one more second off the clock.
        Assert.Equal("02:27", Clock());
    }

    [Fact]
    public void LastCheckpointCompletesTheChallenge()
    {
        Start();
        PlayLevel(1);
        Do("meet Car Point1");
        Assert.False(Shown("Point1"));
        Assert.True(Shown("Point2"));
        Do("meet Car Point2", "meet Car Point3");
        // The last checkpoint slows time to 0.1, shows the loading panel and saves Level 2
        // straight away.
        Assert.Equal(0.1f, Time.timeScale);
        Assert.True(Shown("LoadingPanel"));
        Assert.Equal(2, PlayerPrefs.GetInt("Level"));
        Assert.Contains("Unity Ads: rewardedVideo shown", Do("wait 1"));
        Do("wait 1.1");
        Assert.True(Shown("ChallengeCompletePanel") && Shown("NextBtn"));
        Assert.Single(Enumerable.Range(1, 7), n => Shown("Ad" + n));
    }

    /// <summary>
    /// Completing a level raises Level only when it is the highest one open, and never past 33.
    /// </summary>
    [Fact]
    public void OnlyTheHighestLevelUnlocksAndNotPast33()
    {
        PlayerPrefs.SetInt("Level", 5);
        Start();
        PlayLevel(1);
        Do("meet Car Point1", "meet Car Point2", "meet Car Point3", "wait 2.1");
        Assert.Equal(5, PlayerPrefs.GetInt("Level"));
        PlayerPrefs.SetInt("Level", 33);
        Do("click MainBtn");
        PlayLevel(33);
        Do("meet Car Point1", "meet Car Point2", "meet Car Point3", "wait 2.1");
        Assert.Equal(33, PlayerPrefs.GetInt("Level"));
        Assert.True(Shown("ChallengeCompletePanel"));
        // Level 33 is the last, so the complete panel shows no NextBtn.
        Assert.False(Shown("NextBtn"));
    }

    [Fact]
    public void CrashRaisesAndFreezesTheCameraAndFails()
    {
        Start();
        PlayLevel(1);
        // CameraBtn first switches to Camera1, so the crash must bring back the RCC camera.
        Do("click CameraBtn", "meet Car GameOver");
        RCC_Camera camera = Part<RCC_Camera>("RCCCamera");
        // After the crash the RCC camera sits at distance 100 and height 50 and is disabled, so it
        // stays where it is.
        Assert.Equal(100, camera.distance);
        Assert.Equal(50, camera.height);
        Assert.False(camera.enabled);
        Assert.True(Shown("RCCCamera"));
        Assert.False(Shown("Camera1") || Shown("PlayPanel"));
        Assert.True(Part<AudioSource>("GameOverSfx").isPlaying);
        Assert.Contains("Chartboost: interstitial shown", Do("wait 1"));
        Do("wait 1.1");
        Assert.True(Shown("ChallengeFailPanel"));
        // Once failed, the GameOver trigger refuses a second touch.
        Assert.Contains("GameOver can't touch", Do("meet Car GameOver"));
    }

    [Fact]
    public void CompleteAndFailExcludeEachOther()
    {
        PlayerPrefs.SetInt("Level", 2);
        Start();
        PlayLevel(1);
        // After the challenge is complete, a later crash must not show the fail panel.
        Do("meet Car Point1", "meet Car Point2", "meet Car Point3", "wait 2.1", "meet Car GameOver", "wait 2.1");
        Assert.True(Shown("ChallengeCompletePanel"));
        Assert.False(Shown("ChallengeFailPanel"));
        Do("click MainBtn");
        PlayLevel(2);
        // After a fail, the checkpoints must not complete the level, and the saved Level 2 stays
        // as it is.
        Do("meet Car GameOver", "wait 2.1", "meet Car Point1", "meet Car Point2", "meet Car Point3", "wait 2.1");
        Assert.True(Shown("ChallengeFailPanel"));
        Assert.False(Shown("ChallengeCompletePanel"));
        Assert.Equal(2, PlayerPrefs.GetInt("Level"));
    }

    [Fact]
    public void FifteenPocketedBallsCompleteThePool()
    {
        StartWithLevelOpen(3);
        Do("meet 1 Pocket1");
        Assert.False(Shown("BallImage1") || Shown("1"));
        Assert.True(Shown("BallImage2"));
        for (int ball = 2; ball <= 15; ball++)
        {
            // The pocket is chosen as ball % 6 + 1, so ball 2 goes to Pocket3 and ball 6 to
            // Pocket1. Any pocket counts.
            Do("meet " + ball + " Pocket" + (ball % 6 + 1));
        }
        Assert.Equal(0.1f, Time.timeScale);
        Do("wait 2.1");
        Assert.True(Shown("ChallengeCompletePanel"));
    }

    [Fact]
    public void CarInAPocketFailsThePool()
    {
        StartWithLevelOpen(3);
        Do("meet Car Pocket2");
        Assert.Equal(0.1f, Time.timeScale);
        Do("wait 2.1");
        Assert.True(Shown("ChallengeFailPanel"));
    }

    [Fact]
    public void CameraButtonCyclesTheCameras()
    {
        Start();
        PlayLevel(1);
        RCC_Camera camera = Part<RCC_Camera>("RCCCamera");
        for (int n = 1; n <= 5; n++)
        {
            Do("click CameraBtn");
            Assert.True(Shown("Camera" + n));
            // Each press moves to the next numbered camera and hides both the RCC camera and the
            // one before.
            Assert.False(Shown("RCCCamera") || Shown("Camera" + (n - 1)));
        }
        Do("click CameraBtn");
        Assert.True(Shown("RCCCamera"));
        Assert.False(Shown("Camera5"));
        // The sixth press returns to the RCC camera with cameraSwitchCount at 1. The next two
        // presses set the count to 0 with height LocalHeight + 15, then bring height back to
        // LocalHeight.
        Assert.Equal(1, camera.cameraSwitchCount);
        Do("click CameraBtn");
        Assert.Equal(0, camera.cameraSwitchCount);
        Assert.Equal(camera.LocalHeight + 15, camera.height);
        Do("click CameraBtn");
        Assert.Equal(camera.LocalHeight, camera.height);
        Do("click CameraBtn");
        Assert.True(Shown("Camera1"));
    }

    [Fact]
    public void RestartReloadsPlayAndNextAndMainGoToTheMenu()
    {
        Start();
        PlayLevel(1);
        PlayUIManager first = Part<PlayUIManager>("PlayUIManager");
        // The short wait lets the Play scene reload after RestartBtn.
        Do("wait 3", "click PauseBtn", "click RestartBtn", "wait 0.1");
        Assert.Equal("Play", SceneManager.GetActiveScene().name);
        Assert.NotSame(first, Part<PlayUIManager>("PlayUIManager"));
        // The clock is back at the level's full 02:30 although 3 s had passed before the restart.
        Assert.Equal("02:30", Clock());
        Do("meet Car Point1", "meet Car Point2", "meet Car Point3", "wait 2.1", "click NextBtn");
        // NextBtn and, below, MainBtn both lead into the Loading scene.
        Assert.Equal("Loading", SceneManager.GetActiveScene().name);
        PlayLevel(2);
        Do("click PauseBtn", "click MainBtn");
        Assert.Equal("Loading", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void PlayLinksAndCrossPromotionAdsOpenTheirAddresses()
    {
        Start();
        PlayLevel(1);
        string printed = Do("click PauseBtn", "click RateUsBtn", "click MoreGamesBtn");
        Assert.Contains("Open URL: market://details?id=com.example.challenge.game", printed);
        Assert.Contains("Open URL: https://play.google.com/store/apps/developer?id=Example+Developer", printed);
        string[] games = { "one", "two", "three", "four", "five", "six", "seven" };
        HashSet<int> opened = new HashSet<int>();
        // Pauses repeat, up to 300 times, until every one of the seven ads has shown once. Ad n
        // must open the address built from games[n - 1].
        for (int i = 0; i < 300 && opened.Count < 7; i++)
        {
            int ad = Enumerable.Range(1, 7).Single(n => Shown("Ad" + n));
            Assert.Contains("Open URL: market://details?id=com.example.game." + games[ad - 1], Do("click Ad" + ad));
            opened.Add(ad);
            Do("click ResumeBtn", "click PauseBtn");
        }
        Assert.Equal(7, opened.Count);
    }

    [Fact]
    public void CannonFiresAlongItsForwardEveryTwoSeconds()
    {
        StartWithLevelOpen(2);
        Transform point = Named("point").transform;
        List<GameObject> balls = Engine.Objects.Where(o => o.name == "Ball(Clone)").ToList();
        Assert.Single(balls);
        Near(point.position, balls[0].transform.position);
        // At start exactly one ball sits at "point" moving at 10 along x.
        Near(new Vector3(10, 0, 0), balls[0].GetComponent<Rigidbody>().velocity);
        Do("wait 4");
        // After 4 s there are three balls: the first plus one every two seconds.
        Assert.Equal(3, Engine.Objects.Count(o => o.name == "Ball(Clone)"));
    }

    /// <summary>
    /// Lets time pass in tenths of a second until the condition holds; returns how long it took.
    /// </summary>
    float Until(System.Func<bool> condition)
    {
        // Gives up after 20 s, that is 200 steps of 0.1 s. The returned time sums those steps as
        // floats and is only approximate.
        for (float waited = 0; waited < 20; waited += 0.1f)
        {
            if (condition())
            {
                return waited;
            }
            Do("wait 0.1");
        }
        throw new Xunit.Sdk.XunitException("the condition never held");
    }

    [Fact]
    public void ContainerGoesToPointBTurnsAndReturns()
    {
        StartWithLevelOpen(2);
        Transform container = Named("Container").transform;
        float toB = Until(() => (container.position - container.GetComponent<MoveContainer>().pointB).magnitude < 0.01f);
        // The ranges leave room for the 0.1 s polling steps.
        Assert.InRange(toB, 4.8f, 8.2f);
        Assert.InRange(Until(() => Turned(container.rotation, Quaternion.Euler(0, 90, 0))), 4.8f, 7.3f);
        Until(() => Turned(container.rotation, Quaternion.identity));
        // The container turns to 90 degrees and back to its first rotation while staying at
        // pointB, then returns to the origin.
        Assert.True((container.position - container.GetComponent<MoveContainer>().pointB).magnitude < 0.01f);
        Assert.InRange(Until(() => container.position.magnitude < 0.01f), 4.8f, 8.2f);
    }

    [Fact]
    public void PendulumSwingsBetweenItsAnglesAndRests()
    {
        StartWithLevelOpen(2);
        Transform pendulum = Named("Pendulum").transform;
        // The pendulum starts at -160 degrees about x, reaches 30 degrees 3.5 s later and is back
        // at -160 degrees after 3 s more.
        Facing(Quaternion.Euler(-160, 0, 0), pendulum.rotation);
        Do("wait 3.5");
        Facing(Quaternion.Euler(30, 0, 0), pendulum.rotation);
        Do("wait 3");
        Facing(Quaternion.Euler(-160, 0, 0), pendulum.rotation);
    }

    [Fact]
    public void FallingHurdleIsRemovedAfterTheSentTime()
    {
        StartWithLevelOpen(2);
        Do("send FallingHurdle InvokeDestroy 3", "wait 2.8");
        // InvokeDestroy is sent with 3 s. The hurdle still shows at 2.8 s and is gone by 3.1 s.
        Assert.True(Shown("FallingHurdle"));
        Do("wait 0.3");
        Assert.False(Shown("FallingHurdle"));
    }
}
