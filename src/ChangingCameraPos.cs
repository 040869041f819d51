using UnityEngine;

public class ChangingCameraPos : MonoBehaviour
{
    public bool gameisover;

    /// <summary>
    /// Lets the paused game run again at normal speed.
    /// </summary>
    public void ResumeGame()
    {
        Time.timeScale = 1f;
    }
}
