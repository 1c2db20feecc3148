using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Shows ads through Unity Ads for the menus and the gameplay screen, which reach it through
/// Instance.
/// </summary>
public class AddsManager : MonoBehaviour
{
    public static AddsManager Instance;

    void Awake()
    {
        Instance = this;
    }

    public void ShowAdds()
    {
        if (Advertisement.IsReady())
            Advertisement.Show();
    }

    public void ShowAddmobInterstitial()
    {
        ShowAdds();
    }

    public void ShowChartboostInterstitial()
    {
        ShowAdds();
    }

    public void ShowUnityVideoSkipable()
    {
        if (Advertisement.IsReady("video"))
            Advertisement.Show("video");
    }

    /// <summary>
    /// Only a fully watched video rewards: "Continue" resumes the lost level, any other type adds
    /// amount cash.
    /// </summary>
    public void ShowRewardedAd(string type, int amount)
    {
        if (!Advertisement.IsReady("rewardedVideo"))
            return;
        var options = new ShowOptions { resultCallback = result =>
        {
            if (result != ShowResult.Finished)
                return;
            if (type == "Continue")
                GamePlayUIController.instence.OnVideoComplete();
            else
                PrefsManager.setTotalCash(amount);
        } };
        Advertisement.Show("rewardedVideo", options);
    }
}
