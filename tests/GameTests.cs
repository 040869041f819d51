/*
 * Builds small scenes from the game's scripts and plays them with Engine.Step, Input.SetKey and
 * SendMessage, then checks texts, flags and what was logged. The constructor sends console output
 * to a writer for the current test, so Count sees only that test's lines, and resets the game
 * speed and the ready ad placements. Other static state is shared: objects made by earlier tests
 * stay in the engine's list and keep receiving Update, so tests read GameManager values first and
 * compare against them instead of assuming zeros. Tests run one at a time because all of this
 * state is process-wide.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    /// <summary>
    /// xUnit makes a new instance for each test, so each test gets a fresh writer.
    /// </summary>
    readonly StringWriter console = new StringWriter();

    public GameTests()
    {
        Console.SetOut(console);
        // Another test may have left the game paused or placements marked ready.
        Time.timeScale = 1f;
        Advertisement.ready.Clear();
    }

    /// <summary>
    /// Regex.Escape makes the text match literally; the count covers every non-overlapping
    /// occurrence logged since this test began.
    /// </summary>
    int Count(string text) { return Regex.Matches(console.ToString(), Regex.Escape(text)).Count; }

    static Text NewText(string text)
    {
        Text label = new GameObject("Text").AddComponent<Text>();
        label.text = text;
        return label;
    }

    static GameObject NewCoin(string tag)
    {
        GameObject coin = new GameObject("Coin");
        coin.tag = tag;
        coin.AddComponent<BoxCollider>();
        coin.AddComponent<MeshRenderer>();
        return coin;
    }

    /// <summary>
    /// Destroy deactivates the current interstitial object and drops it from the engine's list, so
    /// FindObjectOfType can't hand it back; clearing _instance keeps the next instance access from
    /// returning the old one.
    /// </summary>
    static void FreshInterstitial()
    {
        UnityEngine.Object.Destroy(AdmobInterstitial.instance.gameObject);
        AdmobInterstitial._instance = null;
    }

    [Fact]
    public void GameStartShowsSplashAndBannerAndLoadsAnInterstitial()
    {
        FreshInterstitial();
        AdNetwork.loadAdNetwork();
        // The ad library fires OnAdLoaded only at the start of the next stepped frame, so this
        // frame lets the interstitial load finish before it is shown.
        Engine.Step(1);
        AdNetwork.showAdMobInterstitial();

        Assert.Equal(1, Count("splash shown"));
        Assert.Equal(1, Count("banner shown: ADMOB_BANNER_UNIT_ID"));
        Assert.Equal(1, Count("interstitial shown: ADMOB_INTERSTITIAL_UNIT_ID"));
        Assert.Equal(AdNetwork.APP_STORE_URL, AdNetwork.rateUsLink());
    }

    [Fact]
    public void BannerShowsHidesAndAGPAdsSceneHidesIt()
    {
        AdNetwork.showAdMob();
        Assert.Equal(1, Count("banner shown"));
        AdNetwork.hideAdmob();
        Assert.Equal(1, Count("banner hidden"));

        // GPAds is added to an active object, so its Awake and OnEnable run at once and its Start
        // on the next frame; after that frame the banner has been hidden a second time.
        new GameObject("Ads").AddComponent<GPAds>();
        Engine.Step(1);
        Assert.Equal(2, Count("banner hidden"));
    }

    [Fact]
    public void InterstitialShowsOnlyALoadedAdAndLoadsAfreshAfterAClose()
    {
        FreshInterstitial();
        // Before any frame has passed the load has not been delivered, so nothing is shown; after
        // one frame the first show goes through.
        AdNetwork.showAdMobInterstitial();
        Assert.Equal(0, Count("interstitial shown"));
        Engine.Step(1);
        AdNetwork.showAdMobInterstitial();
        Assert.Equal(1, Count("interstitial shown"));

        // Showing closes the ad at once here, and the test expects the next show to wait for a
        // fresh load, which lands only after a frame: the count stays 1, then becomes 2.
        AdNetwork.showAdMobInterstitial();
        Engine.Step(1);
        Assert.Equal(1, Count("interstitial shown"));
        AdNetwork.showAdMobInterstitial();
        Assert.Equal(2, Count("interstitial shown"));

        AdmobInterstitial.instance.Cache();
        Engine.Step(1);
        AdNetwork.showAdMobInterstitial();
        Assert.Equal(3, Count("interstitial shown"));
    }

    [Fact]
    public void CoinPickupAddsTwentyFiveAndTheCoinComesBackAfterFourSeconds()
    {
        GameObject car = new GameObject("Car");
        CoinPicking picking = car.AddComponent<CoinPicking>();
        picking.CoinPickImage = new GameObject("Popup");
        picking.CoinPickImage.AddComponent<Image>();
        picking.coinCount = NewText("");
        picking.CointTextMain = NewText("");
        Engine.Step(1);
        int coins = GameManager.Instance.Coins;

        // A collider on an untagged object must leave the coins unchanged.
        car.SendMessage("OnTriggerEnter", NewCoin("Untagged").GetComponent<BoxCollider>());
        Assert.Equal(coins, GameManager.Instance.Coins);

        GameObject coin = NewCoin("coin");
        car.SendMessage("OnTriggerEnter", coin.GetComponent<BoxCollider>());
        Assert.Equal(coins + 25, GameManager.Instance.Coins);
        Assert.Equal((coins + 25).ToString(), picking.CointTextMain.text);
        Assert.Equal("+25", picking.coinCount.text);
        // 190 frames are 3.8 s of game time, so the coin is still hidden; 10 more reach 4.0 s, and
        // the 1e-6 slack in Engine.Step lets a four-second wait end on that frame despite float
        // sums of 0.02.
        Engine.Step(190);
        Assert.False(coin.GetComponent<BoxCollider>().enabled || coin.GetComponent<MeshRenderer>().enabled);
        Engine.Step(10);
        Assert.True(coin.GetComponent<BoxCollider>().enabled && coin.GetComponent<MeshRenderer>().enabled);
    }

    [Fact]
    public void CoinResponHidesThePickedCoinForFourSeconds()
    {
        GameObject coin = NewCoin("coin");
        CoinRespon respon = coin.AddComponent<CoinRespon>();
        Engine.Step(1);
        // The flag is seen on the next Update; 1 + 195 frames are 3.92 s with the coin still
        // hidden, and 10 more (4.12 s) bring it back.
        respon.CoinPicked = true;
        Engine.Step(1);
        Engine.Step(195);
        Assert.False(coin.GetComponent<BoxCollider>().enabled || coin.GetComponent<MeshRenderer>().enabled);
        Engine.Step(10);
        Assert.True(coin.GetComponent<MeshRenderer>().enabled);
    }

    [Fact]
    public void FlashedPickupComesBackAfterEightSecondsWithItsChildOff()
    {
        GameObject pickup = new GameObject("Pickup");
        pickup.AddComponent<SphereCollider>();
        MeshRenderer look = pickup.AddComponent<MeshRenderer>();
        ResponingScript respawn = pickup.AddComponent<ResponingScript>();
        GameObject flash = new GameObject("Flash");
        flash.transform.SetParent(pickup.transform, false);
        Engine.Step(1);
        // 1 + 395 frames are 7.92 s, still hidden with Flash on; 10 more pass 8 s, when the pickup
        // is back and Flash is off.
        respawn.isFlashed = true;
        Engine.Step(1);
        Engine.Step(395);
        Assert.False(look.enabled || pickup.GetComponent<SphereCollider>().enabled);
        Assert.True(flash.activeSelf);
        Engine.Step(10);
        Assert.True(look.enabled && pickup.GetComponent<SphereCollider>().enabled);
        Assert.False(flash.activeSelf);
    }

    [Fact]
    public void BoostBonusIsAddedToTheScoreASecondAfterRelease()
    {
        ScorCount scoring = new GameObject("Car").AddComponent<ScorCount>();
        scoring.canvas = new GameObject("Canvas");
        scoring.Midtext = NewText("0");
        scoring.midtextObj = scoring.Midtext.gameObject;
        scoring.MoveScore = new GameObject("MoveScore");
        NewText("").transform.SetParent(scoring.MoveScore.transform, false);
        scoring.ScoreText = NewText("0");
        Engine.Step(1);
        int score = GameManager.Instance.Score;

        scoring.OnRacePressed();
        scoring.OnKeyPressed();
        // Three frames with the boost held give a bonus of +3; releasing the race button alone
        // banks nothing, even 60 frames (1.2 s) later.
        Engine.Step(3);
        Assert.Equal("+3", scoring.Midtext.text);
        scoring.OnRaceReleased();
        Engine.Step(60);
        Assert.Equal("+3", scoring.Midtext.text);
        Assert.Equal("0", scoring.ScoreText.text);

        // After one frame a copy placed under canvas shows +3; 45 more frames (0.92 s after
        // release) leave the score at 0, and 5 more (1.02 s) add the bonus, so the score reads 3
        // and Midtext resets.
        scoring.OnKeyRelease();
        Engine.Step(1);
        Assert.Equal("+3", scoring.canvas.transform.GetChild(0).GetChild(0).GetComponent<Text>().text);
        Engine.Step(45);
        Assert.Equal("0", scoring.ScoreText.text);
        Engine.Step(5);
        Assert.Equal("3", scoring.ScoreText.text);
        Assert.Equal(score + 3, GameManager.Instance.Score);
        Assert.Equal("0", scoring.Midtext.text);

        // Letting an arrow key go banks the bonus as OnKeyRelease does.
        scoring.OnRacePressed();
        // Two held frames give +2; the release is seen through GetKeyUp in the next frame's
        // Update, and 51 frames cover that frame plus 1.0 s, so 3 + 2 = 5.
        Input.SetKey(KeyCode.LeftArrow, true);
        Engine.Step(2);
        Input.SetKey(KeyCode.LeftArrow, false);
        Engine.Step(51);
        Assert.Equal("5", scoring.ScoreText.text);
    }

    [Fact]
    public void BestScoreRisesOnlyWhenBeatenAndIsSaved()
    {
        GameManager game = GameManager.Instance;
        // Setting Score above HighScore is expected to lift HighScore to it and store it under
        // "key_highscore"; a lower Score leaves both alone.
        game.Score = game.HighScore + 5;
        int best = game.HighScore;
        Assert.Equal(game.Score, best);
        game.Score = 1;
        Assert.Equal(best, game.HighScore);
        Assert.Equal(best, PlayerPrefs.GetInt("key_highscore", 0));
    }

    [Fact]
    public void ExampleRunTwiceStartsWithTheCoinsAndBestItSaved()
    {
        string folder = Directory.CreateTempSubdirectory().FullName;
        // Both runs share one fresh temp folder as working directory, so the PlayerPrefs.txt the
        // first run saves is what the second loads: it starts at 25 coins and best 30, ends at 50
        // coins, and the best stays 30 because a score of 30 doesn't beat it.
        string first = RunExample(folder), second = RunExample(folder);
        Assert.StartsWith("Start: coins 0, best 0", first);
        Assert.Contains("Victory: best 30, score 30, coins 25", first);
        Assert.StartsWith("Start: coins 25, best 30", second);
        Assert.Contains("Victory: best 30, score 30, coins 50", second);
        Directory.Delete(folder, true);
    }

    static string RunExample(string folder)
    {
        ProcessStartInfo start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Game.dll"));
        start.WorkingDirectory = folder;
        start.RedirectStandardOutput = true;
        using (Process run = Process.Start(start)) {
            // Reading all output before WaitForExit keeps a full output pipe from stalling the
            // child process.
            string output = run.StandardOutput.ReadToEnd();
            run.WaitForExit();
            return output;
        }
    }

    RewardedVideoScript NewRewardedScreen(GameObject screen)
    {
        // The tests pass a screen made inactive, so this script's Awake and OnEnable wait until
        // the screen is activated.
        RewardedVideoScript video = screen.AddComponent<RewardedVideoScript>();
        video.objectsToEnable = new[] { new GameObject("Watch") };
        video.objectsToDisable = new[] { new GameObject("Restart") };
        return video;
    }

    [Fact]
    public void RewardedOfferShowsTheRewardOrAlternatesFallbackAds()
    {
        // One frame loads the interstitial so it is there for the fallback below; videoAdShown is
        // static and may be left set by another test.
        AdmobInterstitial.instance.Cache();
        Engine.Step(1);
        GameConstants.videoAdShown = false;
        GameObject screen = new GameObject("Screen");
        screen.SetActive(false);
        RewardedVideoScript video = NewRewardedScreen(screen);

        Advertisement.ready.Add("rewardedVideo");
        // With "rewardedVideo" ready, opening offers the watch button, hides restart and shows the
        // banner rather than a video.
        screen.SetActive(true);
        Assert.True(video.objectsToEnable[0].activeSelf);
        Assert.False(video.objectsToDisable[0].activeSelf);
        Assert.Equal(0, Count("video shown"));
        Assert.Equal(1, Count("banner shown"));

        Advertisement.ready.Clear();
        Advertisement.ready.Add("video");
        // Turning the screen off and on sends OnEnable again, so each pair replays an opening;
        // with only "video" ready the first opening shows a Unity video and swaps the buttons, and
        // the second shows the interstitial instead.
        screen.SetActive(false);
        screen.SetActive(true);
        Assert.Equal(1, Count("video shown"));
        Assert.False(video.objectsToEnable[0].activeSelf);
        Assert.True(video.objectsToDisable[0].activeSelf);
        screen.SetActive(false);
        screen.SetActive(true);
        Assert.Equal(1, Count("video shown"));
        Assert.Equal(1, Count("interstitial shown"));
    }

    [Fact]
    public void RewardedWatchGrantsOnlyAFinishedVideo()
    {
        GameObject screen = new GameObject("Screen");
        screen.SetActive(false);
        RewardedVideoScript video = NewRewardedScreen(screen);
        int completed = 0;
        video.RewardedVideoCompleted += () => completed++;
        Time.timeScale = 0f;

        // Nothing is ready, so Show reports Failed: no reward and the game stays paused; once the
        // placement is ready, Finished grants one reward, unpauses and hides the banner.
        video.ShowRewardedAd();
        Assert.Equal(0, completed);
        Assert.Equal(0f, Time.timeScale);

        Advertisement.ready.Add("rewardedVideo");
        video.ShowRewardedAd();
        Assert.Equal(1, completed);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(1, Count("banner hidden"));
    }

    [Fact]
    public void LevelFailedShowsTheRoundAndAWatchedVideoGivesTwoMoreMinutes()
    {
        GameObject controller = new GameObject("Controller");
        GameObject screen = new GameObject("LevelFailed");
        screen.SetActive(false);
        LevelFailed failed = screen.AddComponent<LevelFailed>();
        failed._rewardedVideo = NewRewardedScreen(screen);
        failed._time = controller.AddComponent<TimeCounter>();
        failed._controller = controller.AddComponent<ChangingCameraPos>();
        failed._highscore = NewText("");
        failed._levelScore = NewText("");
        failed._Coins = NewText("");
        failed._controller.gameisover = true;
        Time.timeScale = 0f;

        screen.SetActive(true);
        Assert.Equal(GameManager.Instance.HighScore.ToString(), failed._highscore.text);
        Assert.Equal(GameManager.Instance.Score.ToString(), failed._levelScore.text);
        Assert.Equal(GameManager.Instance.Coins.ToString(), failed._Coins.text);

        Advertisement.ready.Add("rewardedVideo");
        // A finished video is expected to close the screen, clear gameisover and give two minutes;
        // 151 frames (3.02 s) make three one-second ticks, from 2:00 to 1:57.
        failed._rewardedVideo.ShowRewardedAd();
        Assert.False(screen.activeSelf);
        Assert.False(failed._controller.gameisover);
        Engine.Step(151);
        Assert.Equal(1, failed._time.Minutes);
        Assert.Equal(57, failed._time.Seconds);
    }

    [Fact]
    public void CountDownCalledAgainRestartsInsteadOfRunningTwice()
    {
        TimeCounter timer = new GameObject("Controller").AddComponent<TimeCounter>();
        timer.Minutes = 1;
        timer.CountDown();
        // 75 frames are 1.5 s, one tick to 0:59; the second CountDown zeroes Seconds and bumps
        // countId, so the first coroutine quits when it next wakes at 2.0 s, and the new one ticks
        // at 2.5 s and 3.5 s within the next 101 frames (2.02 s), giving 0:58 where two running
        // counts would have gone further.
        Engine.Step(75);
        timer.Minutes = 1;
        timer.CountDown();
        Engine.Step(101);
        Assert.Equal(0, timer.Minutes);
        Assert.Equal(58, timer.Seconds);
    }

    [Fact]
    public void VictoryShowsBestScoreAndCoins()
    {
        GameObject screen = new GameObject("Victory");
        screen.SetActive(false);
        Victory victory = screen.AddComponent<Victory>();
        victory._highscore = NewText("");
        victory._score = NewText("");
        victory._Coins = NewText("");
        // Activating the screen runs Victory's OnEnable, which is expected to fill the three texts
        // from GameManager.
        screen.SetActive(true);
        Assert.Equal(GameManager.Instance.HighScore.ToString(), victory._highscore.text);
        Assert.Equal(GameManager.Instance.Score.ToString(), victory._score.text);
        Assert.Equal(GameManager.Instance.Coins.ToString(), victory._Coins.text);
    }
}
