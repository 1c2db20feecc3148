/*
 * Handles the main menu's panel flow and popups. Play moves from the main menu to gun selection
 * and then to level selection. Each step triggers the current panel's "out" animation and
 * activates the next. Exit opens a quit dialog that disables the menu canvas until it is answered.
 * ShowRewardedAd grants 100 cash through PrefsManager after a Unity Ads video.
 */
using UnityEngine;
using UnityEngine.Advertisements;

using UnityEngine.SceneManagement;


public class MainUIController : MonoBehaviour
{
    public GameObject levelsSelection, mainMenu,gunSelection, loading, moreGamesPopup, privacyPolicyPopup, quitDialog;
    public CanvasGroup mainCanvas;
    void Awake()
    {
        // Restores normal time so menu animations run even if the previous scene left time at
        // zero.
        Time.timeScale = 1;
    }
    /// <summary>
    /// Each enable resets to the main menu panel with the other two panels hidden.
    /// </summary>
    void OnEnable()
    {
        
        mainMenu.SetActive(true);
        gunSelection.SetActive(false);
        levelsSelection.SetActive(false);
    }
    void Start()
    {
        
    }
    public void loadingOn()
    {
        levelsSelection.GetComponent<Animator>().SetTrigger("out");
        
        loading.SetActive(true);
        if (AddsManager.Instance)
            AddsManager.Instance.ShowAdds();
    }
    public void OnClickPlay()
    {
        mainMenu.GetComponent<Animator>().SetTrigger("out");
        gunSelection.SetActive(true);
    }
    public void OnClickGunSelectionPlay()
    {
        gunSelection.GetComponent<Animator>().SetTrigger("out");
        levelsSelection.SetActive(true);
    }
    public void OnClickGunSelectionBack()
    {
        gunSelection.GetComponent<Animator>().SetTrigger("out");
        mainMenu.SetActive(true);
    }
    public void OnClickBack()
    {
        mainMenu.SetActive(true);
        levelsSelection.GetComponent<Animator>().SetTrigger("out");
    }
    public void OnClickExit()
    {
        quitDialog.SetActive(true);
        mainCanvas.interactable = false;
        if (AddsManager.Instance)
            AddsManager.Instance.ShowAdds();
    }
    public void OnClickYes()
    {
        Application.Quit();
    }
    public void OnClickNo()
    {
        quitDialog.SetActive(false);
        mainCanvas.interactable = true;
    }
    public void OnClickRateUs()
    {
        RateUS_Popup.instance.btnRateClick();
    }
    public void OnClickMoreGames()
    {
        moreGamesPopup.SetActive(true);
    }
    public void OnClickPrivacyPolicy()
    {
        privacyPolicyPopup.SetActive(true);
    }


    public void ShowRewardedAd()
    {
        // When the rewardedVideo placement is ready, cash is granted only in the result callback,
        // on Finished. Otherwise any ready default ad is shown and the 100 cash is added
        // immediately, without waiting for a result.
        if (Advertisement.IsReady("rewardedVideo"))
        {
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show("rewardedVideo", options);
        }
        else
        {
            Debug.Log("unity rewarded not available");
            if (Advertisement.IsReady())
            {
                Advertisement.Show();
                PrefsManager.setTotalCash(100);
            }else
            {
                Debug.Log("unity ad not available");
            }
        }
    }

    /// <summary>
    /// Skipped and Failed results grant nothing and only log.
    /// </summary>
    private void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");

                PrefsManager.setTotalCash(100);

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
