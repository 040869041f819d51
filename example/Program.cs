// Example start: plays the engine's part. It builds the race scene from the game's scripts as a
// Unity scene would, plays one short round and prints what the player would see.
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

static class Program
{
    /// <summary>
    /// Each label gets an object of its own holding only a Transform and the Text; Text is not a
    /// MonoBehaviour, so adding it calls no Awake or OnEnable.
    /// </summary>
    static Text NewText(string name, string text)
    {
        Text label = new GameObject(name).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static void Main()
    {
        GameManager game = GameManager.Instance;
        Console.WriteLine("Start: coins " + game.Coins + ", best " + game.HighScore);
        AdNetwork.loadAdNetwork();
        // Marking the "rewardedVideo" placement ready makes Advertisement.Show report Finished for
        // it, so the rewarded video later in the round counts as watched.
        Advertisement.ready.Add("rewardedVideo");

        GameObject car = new GameObject("Car");
        CoinPicking picking = car.AddComponent<CoinPicking>();
        picking.CoinPickImage = new GameObject("CoinPickImage");
        picking.CoinPickImage.AddComponent<Image>();
        picking.coinCount = NewText("CoinPopup", "");
        picking.CointTextMain = NewText("Coins", "");
        ScorCount scoring = car.AddComponent<ScorCount>();
        scoring.canvas = new GameObject("Canvas");
        scoring.Midtext = NewText("MidText", "0");
        scoring.midtextObj = scoring.Midtext.gameObject;
        scoring.MoveScore = new GameObject("MoveScore");
        // The Text goes under MoveScore as a child because Instantiate copies an object together
        // with its children, and the read after the key release below looks for a Text one level
        // under the first child of canvas.
        NewText("MoveScoreText", "").transform.SetParent(scoring.MoveScore.transform, false);
        scoring.ScoreText = NewText("Score", "0");

        GameObject coin = new GameObject("Coin");
        coin.tag = "coin";
        coin.AddComponent<BoxCollider>();
        coin.AddComponent<MeshRenderer>();
        coin.AddComponent<CoinRespon>();
        GameObject pickup = new GameObject("Pickup");
        pickup.AddComponent<SphereCollider>();
        MeshRenderer pickupLook = pickup.AddComponent<MeshRenderer>();
        ResponingScript respawn = pickup.AddComponent<ResponingScript>();
        new GameObject("Flash").transform.SetParent(pickup.transform, false);
        new GameObject("Ads").AddComponent<GPAds>();

        GameObject controller = new GameObject("Controller");
        ChangingCameraPos camera = controller.AddComponent<ChangingCameraPos>();
        TimeCounter timer = controller.AddComponent<TimeCounter>();

        // The end screens start inactive, so their scripts get no Awake or OnEnable until
        // SetActive(true); on activation the scripts are enabled in the order they were added,
        // RewardedVideoScript before LevelFailed.
        GameObject failedScreen = new GameObject("LevelFailed");
        failedScreen.SetActive(false);
        RewardedVideoScript video = failedScreen.AddComponent<RewardedVideoScript>();
        video.objectsToEnable = new[] { new GameObject("WatchVideoButton") };
        video.objectsToDisable = new[] { new GameObject("RestartButton") };
        LevelFailed failed = failedScreen.AddComponent<LevelFailed>();
        failed._rewardedVideo = video;
        failed._time = timer;
        failed._controller = camera;
        failed._highscore = NewText("FailedBest", "");
        failed._levelScore = NewText("FailedScore", "");
        failed._Coins = NewText("FailedCoins", "");
        GameObject victoryScreen = new GameObject("Victory");
        victoryScreen.SetActive(false);
        Victory victory = victoryScreen.AddComponent<Victory>();
        victory._highscore = NewText("VictoryBest", "");
        victory._score = NewText("VictoryScore", "");
        victory._Coins = NewText("VictoryCoins", "");

        // CountDown zeroes Seconds and runs its coroutine up to the first one-second wait, so the
        // clock reads 1:00 and ticks once per second of game time.
        timer.Minutes = 1;
        timer.CountDown();
        // One frame is 0.02 s; it calls Start and then Update once on each enabled script of every
        // active object made so far.
        Engine.Step(1);
        Console.WriteLine("Race: coins " + picking.CointTextMain.text + ", score " + scoring.ScoreText.text);

        scoring.OnRacePressed();
        Input.SetKey(KeyCode.RightArrow, true);
        // 30 frames are 0.6 s of game time with the right arrow held through every Update.
        Engine.Step(30);
        Console.WriteLine("Boost held: bonus " + scoring.Midtext.text);
        Input.SetKey(KeyCode.RightArrow, false);
        scoring.OnKeyRelease();
        // In this frame Input.GetKeyUp(RightArrow) is true; the released set is cleared after the
        // frame's Updates.
        Engine.Step(1);
        Console.WriteLine("Released: " + scoring.canvas.transform.GetChild(0).GetChild(0).GetComponent<Text>().text + " floats up");
        // 50 more frames make 1.0 s after the release.
        Engine.Step(50);
        Console.WriteLine("Score " + scoring.ScoreText.text + ", bonus " + scoring.Midtext.text);

        // SendMessage calls OnTriggerEnter, with the coin's collider, on each script of the car
        // that has such a method; a script without it is skipped.
        car.SendMessage("OnTriggerEnter", coin.GetComponent<BoxCollider>());
        Console.WriteLine("Coin picked: " + picking.coinCount.text + ", coins " + picking.CointTextMain.text);
        respawn.isFlashed = true;
        Engine.Step(1);
        Console.WriteLine("Pickup taken: shown " + pickupLook.enabled);

        // With timeScale 0 each Engine.Step frame adds no game time, so waits and the countdown
        // hold still until something sets it back.
        camera.gameisover = true;
        Time.timeScale = 0f;
        // Activating the screen runs Awake and OnEnable of its scripts at once, before the texts
        // are printed.
        failedScreen.SetActive(true);
        Console.WriteLine("Level failed: best " + failed._highscore.text + ", score " + failed._levelScore.text
            + ", coins " + failed._Coins.text + "; time left " + timer.Minutes + ":" + timer.Seconds.ToString("00"));
        video.ShowRewardedAd();
        // These 150 frames are 3 s of game time only once timeScale is back to 1; the tests expect
        // a finished rewarded video to restore it.
        Engine.Step(150);
        Console.WriteLine("Continued: time left " + timer.Minutes + ":" + timer.Seconds.ToString("00")
            + ", game over " + camera.gameisover + ", failed screen shown " + failedScreen.activeSelf);
        // 300 more frames add 6 s of game time.
        Engine.Step(300);
        Console.WriteLine("Pickup back: shown " + pickupLook.enabled);

        // The tests run this program twice in one folder and expect the second run to start from
        // the coins and best score the first one printed here.
        victoryScreen.SetActive(true);
        Console.WriteLine("Victory: best " + victory._highscore.text + ", score " + victory._score.text
            + ", coins " + victory._Coins.text);
    }
}
