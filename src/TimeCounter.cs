using System.Collections;
using UnityEngine;

public class TimeCounter : MonoBehaviour
{
    public int Minutes;
    public int Seconds;
    int countId;

    /// <summary>
    /// Counts the round's time down from Minutes to zero in game time, a second at a time. Called
    /// again, it restarts from Minutes and the earlier count stops.
    /// </summary>
    public void CountDown()
    {
        Seconds = 0;
        StartCoroutine(Count(++countId));
    }

    IEnumerator Count(int id)
    {
        while (Minutes > 0 || Seconds > 0) {
            yield return new WaitForSeconds(1);
            if (id != countId)
                yield break;
            if (Seconds == 0) {
                Minutes--;
                Seconds = 59;
            } else {
                Seconds--;
            }
        }
    }
}
