using UnityEngine;
using UnityEngine.UI;

public class Victory : MonoBehaviour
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
    /// Score text
    /// </summary>
    public Text _score;

    /// <summary>
    /// Highscore text
    /// </summary>
    public Text _highscore;

    /// <summary>
    /// Coin Text
    /// </summary>
    public Text _Coins;

    /// <summary>
    /// Refreshes the score, best score and coin texts from the GameManager singleton whenever this
    /// screen is enabled, so they show the values at the moment it appears.
    /// </summary>
    private void OnEnable()
    {
        _highscore.text = Singleton<GameManager>.Instance.HighScore.ToString();
        _score.text = Singleton<GameManager>.Instance.Score.ToString();
        _Coins.text = Singleton<GameManager>.Instance.Coins.ToString();
    }
}
