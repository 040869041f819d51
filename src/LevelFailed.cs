using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Script for accessing Game Failed and Accessing Resources
/// </summary>
public class LevelFailed : MonoBehaviour
{

    /// <summary>
    /// RewardedVideoScript to check if the video is watched
    /// </summary>
    public RewardedVideoScript _rewardedVideo;

    /// <summary>
    /// TimeCounter for accssing minutes
    /// </summary>
    public TimeCounter _time;

    /// <summary>
    /// ChangingCameraPos for accessing pause functions
    /// </summary>
    public ChangingCameraPos _controller;

    /// <summary>
    /// highscore text
    /// </summary>
    public Text _highscore;

    /// <summary>
    /// Score text
    /// </summary>
    public Text _levelScore;

    /// <summary>
    /// Coin Text
    /// </summary>
    public Text _Coins;

    private void OnEnable()
    {
        _highscore.text = Singleton<GameManager>.Instance.HighScore.ToString();
        _levelScore.text = Singleton<GameManager>.Instance.Score.ToString();
        _Coins.text = Singleton<GameManager>.Instance.Coins.ToString();
        // VideoWatched runs when the rewarded video reports completion while this screen is set
        // up, once however often the screen has been enabled.
        _rewardedVideo.RewardedVideoCompleted -= VideoWatched;
        _rewardedVideo.RewardedVideoCompleted += VideoWatched;
    }

    void VideoWatched()
    {
        // The minutes must be set before CountDown starts, so the resumed round gets two more
        // minutes.
        _time.Minutes = 2;
        _time.CountDown();
        _controller.ResumeGame();
        // Clears the game-over flag so the resumed round is treated as still in play.
        _controller.gameisover = false;
        this.gameObject.SetActive(false);
    }
}
