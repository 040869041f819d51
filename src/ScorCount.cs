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
    /// Because flag is static, every ScorCount shares one boost state.
    /// </summary>
    private static bool flag = false;//判断加分加速与减分减速，静态为了不受子类的影响
    private bool flagCheck = false;
    private int temp;
    //移动的textUI
    private GameObject obj;

    private bool flag2;//判断暂停

    #region UNITY MESSAGES
	// Use this for initialization
	void Start ()
    {
        flag = false;
        flagCheck = false;
	}
	
	// Update is called once per frame
	void Update ()
    {
        //按下加分，松开和加分与扣分并存为扣分
        if (Input.GetKey(KeyCode.LeftArrow) || Input.GetKey(KeyCode.RightArrow))
        {
            // Held arrow keys set the flag; letting one go clears it, as OnKeyRelease does.
            flag = true;
        }
        else
        {
            if (Input.GetKeyUp(KeyCode.LeftArrow) || Input.GetKeyUp(KeyCode.RightArrow))
                flag = false;
        }
        ScoreCount();
    }

    public void OnKeyPressed()
    {
        flag = true;
    }
    public void OnKeyRelease()
    {
        flag = false;
    }
    public void OnRacePressed()
    {
        flag2 = true;
    }
    public void OnRaceReleased()
    {
        flag2 = false;
    }
    #endregion
    public void ScoreCount()
    {
        // The bonus grows by one each frame while boost and race are both held, so 30 frames show
        // "+30".
        if (flag&flag2)
        {
            midtextObj.SetActive(true);
            MoveScore.SetActive(false);
            // int.Parse accepts the leading "+", so the text can be parsed again next frame.
            Midtext.text = "+" + (int.Parse(Midtext.text.ToString()) + 1).ToString(); ;
            flagCheck = true;
        }
        else {
            updateMainTimeCheck();
        }
    }
    //判断为加分状态还是继续状态
    void updateMainTimeCheck() {
        // Runs once per release because flagCheck is cleared here. Releasing only the race input
        // leaves the bonus pending.
        if (!flag && flagCheck)
        {
            midtextObj.SetActive(false);
            MoveScore.SetActive(true);
            obj = (GameObject)Instantiate(MoveScore,MoveScore.transform.position,Quaternion.identity);
            obj.SetActive(true);
            obj.transform.SetParent(canvas.transform, false);
            obj.transform.GetChild(0).GetComponent<Text>().text = Midtext.text;
            flagCheck = false;
            StartCoroutine(updateScore());
        }
    }
    IEnumerator updateScore() {
        // The floating copy shows for a second before the bonus is added and the counter goes back
        // to "0".
        yield return new WaitForSeconds(1);
        temp = int.Parse(Midtext.text.ToString());
        ScoreText.text = (int.Parse(ScoreText.text.ToString()) + temp).ToString();
        Singleton<GameManager>.Instance.Score += temp;
        Midtext.text = "0".ToString();
    }
}
