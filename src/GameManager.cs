/*
 * Tracks the current score, a persisted high score and a persisted coin count. Assigning Score or
 * Coins writes the coins and high score to PlayerPrefs, and Init reads them back.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameManager : Singleton<GameManager> {
    public static GameMode gameMode = GameMode.Menu;

    int _score = 0; ////当前得分
    int _highScore = 0; // 最高分
    int _coins = 0; // 金币数

    // Score
    public int Score {
        get { return _score; }
        set {
            _score = value;
            // The high score only rises, and the current score itself is never saved.
            if( _score > _highScore) {
                _highScore = _score;
            }
            SaveState();
            
        }
    }

    //HighScore
    public int HighScore {
        get { return _highScore; }
    }

    // Coins
    public int Coins {
        get { return _coins; }
        set {
            _coins = value;SaveState();
        }
    }

      protected override void Init()
    {
        base.Init();

        LoadState();
    }
void SaveState()
    {		
		//记忆金币,最高域
		PlayerPrefs.SetInt("key_coins", _coins);
		PlayerPrefs.SetInt("key_highscore", _highScore);	

 		PlayerPrefs.Save();
	}
	
	void LoadState()
	{
		//读取金币,最高域
		_coins = PlayerPrefs.GetInt("key_coins", _coins);
		// The current field values serve as defaults, so keys that were never stored leave zero.
		_highScore = PlayerPrefs.GetInt("key_highscore", _highScore);
	}
}
