/*
 * Hides the banner once, when this component starts in a scene.
 */
using UnityEngine;

public class GPAds : MonoBehaviour
{
    private void OnEnable()
    {
    }

    private void Start()
    {
        AdNetwork.hideAdmob();
    }

}
