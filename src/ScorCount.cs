using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ScorCount : MonoBehaviour
{
    public GameObject canvas;
    public GameObject MoveScore;
    public GameObject midtextObj; //中间值，中间对象的隐藏与显示
    public Text Midtext;
    public Text ScoreText;
    /// <summary>
    /// Because boostHeld is static, every ScorCount shares one boost state.
    /// </summary>
    private static bool boostHeld = false;//判断加分加速与减分减速，静态为了不受子类的影响
    private bool bonusPending = false;
    private int bonus;
    //移动的textUI
    private GameObject movingText;

    private bool raceHeld;//判断暂停

    #region UNITY MESSAGES
	// Use this for initialization
	void Start ()
    {
        boostHeld = false;
        bonusPending = false;
	}
	
	// Update is called once per frame
	void Update ()
    {
        //按下加分，松开和加分与扣分并存为扣分
        if (Input.GetKey(KeyCode.LeftArrow) || Input.GetKey(KeyCode.RightArrow))
        {
            // Held arrow keys set boostHeld; letting one go clears it, as OnKeyRelease does.
            boostHeld = true;
        }
        else
        {
            if (Input.GetKeyUp(KeyCode.LeftArrow) || Input.GetKeyUp(KeyCode.RightArrow))
                boostHeld = false;
        }
        ScoreCount();
    }

    public void OnKeyPressed()
    {
        boostHeld = true;
    }
    public void OnKeyRelease()
    {
        boostHeld = false;
    }
    public void OnRacePressed()
    {
        raceHeld = true;
    }
    public void OnRaceReleased()
    {
        raceHeld = false;
    }
    #endregion
    public void ScoreCount()
    {
        // The bonus grows by one each frame while boost and race are both held, so 30 frames show
        // "+30".
        if (boostHeld&raceHeld)
        {
            midtextObj.SetActive(true);
            MoveScore.SetActive(false);
            // int.Parse accepts the leading "+", so the text can be parsed again next frame.
            Midtext.text = "+" + (int.Parse(Midtext.text) + 1).ToString();
            bonusPending = true;
        }
        else {
            updateMainTimeCheck();
        }
    }
    //判断为加分状态还是继续状态
    void updateMainTimeCheck() {
        // Runs once per release because bonusPending is cleared here. Releasing only the race input
        // leaves the bonus pending.
        if (!boostHeld && bonusPending)
        {
            midtextObj.SetActive(false);
            MoveScore.SetActive(true);
            movingText = (GameObject)Instantiate(MoveScore,MoveScore.transform.position,Quaternion.identity);
            movingText.SetActive(true);
            movingText.transform.SetParent(canvas.transform, false);
            movingText.transform.GetChild(0).GetComponent<Text>().text = Midtext.text;
            bonusPending = false;
            StartCoroutine(updateScore());
        }
    }
    IEnumerator updateScore() {
        // The floating copy shows for a second before the bonus is added and the counter goes back
        // to "0".
        yield return new WaitForSeconds(1);
        bonus = int.Parse(Midtext.text);
        ScoreText.text = (int.Parse(ScoreText.text) + bonus).ToString();
        Singleton<GameManager>.Instance.Score += bonus;
        Midtext.text = "0";
    }
}
