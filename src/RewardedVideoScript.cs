/*
 * Each time it is enabled, swaps two sets of objects depending on whether the rewardedVideo
 * placement is ready, and if it is not, shows a fallback ad. ShowRewardedAd plays that placement
 * and reports a finished view through RewardedVideoCompleted.
 */
using UnityEngine;
using System;
using UnityEngine.Advertisements;

public class RewardedVideoScript : MonoBehaviour
{
    public GameObject[] objectsToEnable, objectsToDisable; 

    public event Action RewardedVideoCompleted;

    void OnEnable()
    {   

        if (Advertisement.IsReady("rewardedVideo")){
            foreach (GameObject obj in objectsToEnable) {
                obj.SetActive(true);
                
            }
            foreach (GameObject obj in objectsToDisable) {
                obj.SetActive(false);
                
            }
            
        }else{

            // When no rewarded ad is ready, the fallback alternates through the shared
            // videoAdShown flag: with a default Unity ad ready, one enable shows it and sets the
            // flag, and the next shows the interstitial and clears it.
            if(Advertisement.IsReady() && !GameConstants.videoAdShown){
               Advertisement.Show();
              GameConstants.videoAdShown = true;
            }else{
              AdNetwork.showAdMobInterstitial();     
              GameConstants.videoAdShown = false;    
            }
            foreach (GameObject obj in objectsToDisable) {
                obj.SetActive(true);
                
            }
            foreach (GameObject obj in objectsToEnable) {
                obj.SetActive(false);
                
            }
        }
        AdNetwork.showAdMob();
    }


    void Update()
    {

    }


    public void ShowRewardedAd()
    {
        ShowOptions options = new ShowOptions { resultCallback = HandleShowResult };
        Advertisement.Show ("rewardedVideo", options);
    }

    private void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            // Only a finished view restores normal time scale, raises the event and hides the
            // banner; skipped or failed results just log.
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");
                
                Time.timeScale = 1f;
                if (RewardedVideoCompleted != null)
                    RewardedVideoCompleted();
               AdNetwork.hideAdmob();

                
                break;
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                break;
        }
    }
}
