/*
 * Runs the gun menu: Awake seeds saved progress on first play and hides every gun, then Start
 * shows the saved gun and binds its WeaponStatus as selectedWeapon. Selection changes by
 * activating a gun object, whose WeaponStatus writes its gunID to the prefs and re-registers
 * itself. nextGun, previousGun and OnClickBuy therefore act on whichever gun was last enabled.
 * Buying checks cash, confirms through a popup and unlocks the gun; Unity Ads supply the
 * between-visit ads and the free cash reward.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;


public class WeaponSelection : MonoBehaviour
{
   
    public GameObject[] guns;
    public Text totalCash;
    [HideInInspector]
    public WeaponStatus selectedWeapon;
    public CanvasGroup mainCanvas;
    public GameObject gunBuyPopUp;
    public GameObject notEnoughCash;

    /// <summary>
    /// Set in Awake; WeaponStatus components register their gun here when enabled.
    /// </summary>
    public static WeaponSelection instance;
    /// <summary>
    /// Static, so it persists across scene loads: the first Start in a run skips the ad and clears
    /// it, and every later Start shows one.
    /// </summary>
    public static bool isStartGame = true;
    public AudioClip clicksound;
    public void sounds()
    {
        // Clicks play only when the Sounds pref holds the exact string True.
        if (PlayerPrefs.GetString("Sounds").Equals("True"))
        {
            this.GetComponent<AudioSource>().PlayOneShot(clicksound);
        }
    }

    private void Awake()
    {
       
        instance = gameObject.GetComponent<WeaponSelection>();
        // First run seeds the saves: gun 1 unlocked and selected, level 0 unlocked and current,
        // 10000 cash.
        if (PrefsManager.getFirstTimePlay() != PrefsManager.no)
        {
            PrefsManager.setGunStatus(1, PrefsManager.unLocked);
            PrefsManager.setCurrentLevelStatus(0, PrefsManager.unLocked);
            PrefsManager.setCurrentLevel(0);
            PrefsManager.setSelectedGun(1);
            PrefsManager.setTotalCash(10000);
            PrefsManager.setFirstTimePlay(PrefsManager.no);
        }
        // All guns start hidden so Start can show just the saved one.
        for (int i = 0; i < guns.Length; i++)
        {
            guns[i].SetActive(false);
        }
      
     
       
    }

    private void Start()
    {
        // Activating the gun runs its WeaponStatus.OnEnable, which rewrites the same selection and
        // registers it as selectedWeapon.
        guns[PrefsManager.getSelectedGun()].SetActive(true);
        selectedWeapon = guns[PrefsManager.getSelectedGun()].GetComponent<WeaponStatus>();
        selectedWeapon.updateGunStatus(PrefsManager.getSelectedGun());
       
        if (!isStartGame)
        {
            if (AddsManager.Instance)
            {
                AddsManager.Instance.ShowAdds();
            }
        }
        else
        {
            isStartGame = false;
        }
    }

    private void Update()
    {
        // Refreshed every frame, so cash changes from buying or ads appear without an explicit
        // update.
        totalCash.text = PrefsManager.getTotalCash().ToString();
    }

    public void OnClickGunButton(int gunIndex)
    {
        for (int i = 0; i < guns.Length; i++)
        {
            guns[i].SetActive(false);
        }
        // Enabling this gun makes its WeaponStatus store its gunID as the selected gun, which
        // nextGun and previousGun read next time.
        guns[gunIndex].SetActive(true);
        
    }
    public void nextGun()
    {
        int i = PrefsManager.getSelectedGun();
        // Wraps from the last index to 1, skipping index 0; with six guns, 5 goes to 1 and 2 goes
        // to 3.
        if (i == guns.Length - 1)
        {
            i = 1;

        }
        else
        {
            i++;
        }
        OnClickGunButton(i);
    }

    public void previousGun()
    {
        int i = PrefsManager.getSelectedGun();
        // Wraps from 1 to the fixed index 5, independent of guns.Length.
        if (i == 1)
        {
            i = 5;

        }
        else
        {
            i--;
        }
         OnClickGunButton(i);
    }

    //-------------------------pop up buttons- - ---------------------

    public void OnClickBuy()
    {
        // Both outcomes open a popup and lock the main canvas until that popup's button closes it.
        if (PrefsManager.getTotalCash() >= selectedWeapon.gunPrice)
        {
            gunBuyPopUp.SetActive(true);
            mainCanvas.interactable = false;
        }
        else
        {
            notEnoughCash.SetActive(true);
            mainCanvas.interactable = false;
        }
       
    }
    public void OnClickYes()
    {
        Debug.Log("" + selectedWeapon.gunPrice);
        // Passes the negated price; the ad reward uses the same call with 100.
        PrefsManager.setTotalCash(-selectedWeapon.gunPrice);
        // Unlocks whichever gun is currently selected, then refreshes its buttons.
        PrefsManager.setGunStatus(PrefsManager.getSelectedGun(), PrefsManager.unLocked);
        selectedWeapon.updateGunStatus(PrefsManager.getSelectedGun());
        gunBuyPopUp.SetActive(false);
        mainCanvas.interactable = true;
    }
    public void OnClickNo()
    {
        gunBuyPopUp.SetActive(false);
        mainCanvas.interactable = true;
    }
    public void OnClickNotEnoughCashOK()
    {
        notEnoughCash.SetActive(false);
        mainCanvas.interactable = true;
    }
    public void OnClickRateUs()
    {
        RateUS_Popup.instance.btnRateClick();
    }
    public void OnClickMoreGames()
    {
        MoreGame.instance.transform.GetChild(0).gameObject.SetActive(true);
    }
    public void OnClickFreeCash()
    {
        ShowRewardedAd();
        
    }
    public void OnClickPrivacyPolicy()
    {
        Application.OpenURL("https://privacy.example/privacy-policy");
    }
    public void ShowRewardedAd()
    {
        // The rewarded placement reports its outcome to HandleShowResult; the fallback plain ad
        // credits 100 right away without waiting for any result.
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
            }
            else
            {
                Debug.Log("unity ad not available");
            }
        }
    }

    private void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            // Only a finished ad grants the 100 reward; skipped or failed views give nothing.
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
