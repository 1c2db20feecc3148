/*
 * Exposes public hooks that each fire one monetization or analytics call: an AdMob interstitial,
 * Unity skippable and rewarded videos, a Chartboost interstitial, an in-app purchase request and a
 * Firebase Analytics event. Only the AdMob hook checks that AddsManager.Instance exists before
 * calling it.
 */
using UnityEngine;


public class AdsTest : MonoBehaviour {
	
	public AdsTest () {
		
	}
    

    public void  admobInterStitial(){

        if(AddsManager.Instance)
            AddsManager.Instance.ShowAddmobInterstitial();
        else
            Debug.Log("GoogleMobileAdsManager.Instance not found");
    }

    public void unityVideoSkipable()
    {
        AddsManager.Instance.ShowUnityVideoSkipable();
    }
    public void unityVideoRewarded()
    {
        // Passes an empty tag and zero, unlike the gameplay continue, which passes "Continue".
        AddsManager.Instance.ShowRewardedAd(string.Empty,0);
    }
    public void chartboostInterstitial()
    {

        AddsManager.Instance.ShowChartboostInterstitial();
         
    }
    public void inAppCall()
    {
        InAppManager.Instance.PurchaseCall("cp1");
    }
   
    public void firbaseEventCall()
    {
        Firebase.Analytics.FirebaseAnalytics.LogEvent("FogTestAds");
    }
}
