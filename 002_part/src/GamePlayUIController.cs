/*
 * Drives the gameplay HUD and its dialogs from LevelsController state. Update redraws the wave,
 * bottle, bullet, time and star counts every frame. The start, pause, game-over and level-complete
 * screens switch the HUD CanvasGroup's interactable and blocksRaycasts together, so the HUD is
 * locked while a dialog is up. OnCLickLevelStart and OnVideoComplete both restart the countdown
 * through CountLevelsTime. LevelComplet saves progress to PrefsManager before showing results.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class GamePlayUIController : MonoBehaviour
{
    public CanvasGroup hudCanvasGroup;
    public GameObject pauseDialog,gameOverDialog,levelCompleteDialog,loading,levelsStartDialog;
    public Text hudWaveText,hudBulletText,hudBottlesText, hudTimeText,CashText, usedBulletText, usedTimeText,bottlesText,bulletText,timeText;
    public GameObject[] hudLevelStar, playerLevelStar;
    public LevelsController _levelController;

    /// <summary>
    /// Static handle set in Awake so other scripts can reach this component; it holds whichever
    /// instance woke last.
    /// </summary>
    public static GamePlayUIController instence;

    /// <summary>
    /// Running totals of time and bullets spent in attempts before each rewarded continue. They let
    /// the level-complete screen report the whole run, not only the last attempt.
    /// </summary>
    [HideInInspector]
    public int timeUsedBeforeVideo = 0,bulletUsedBeforeVideo = 0; 

    void Awake()
    {
        instence = gameObject.GetComponent<GamePlayUIController>();
    }

    void Update()
    {
        hudWaveText.text = _levelController.levelsWave.ToString();
        hudBottlesText.text = _levelController.wavesEnemy.ToString();
        hudBulletText.text = _levelController.levelsBullet.ToString();
        hudTimeText.text = _levelController.levelsTime.ToString();
        for (int i = 0; i < hudLevelStar.Length; i++)
        {
            hudLevelStar[i].SetActive(false);
        }
        // Shows the first levelsStar icons; expects levelsStar to be no larger than
        // hudLevelStar.Length.
        for (int i = 0; i < LevelsController.instence.levelsStar; i++)
        {
            hudLevelStar[i].SetActive(true);
        }
    }
    
    public void showStartLevel(int bottles,int bullets,int time)
    {
        bottlesText.text = bottles.ToString();
        bulletText.text = bullets.ToString();
        timeText.text = time + " sec";
        levelsStartDialog.SetActive(true);
        hudCanvasGroup.interactable = false;
        hudCanvasGroup.blocksRaycasts = false;
    }
    public void OnCLickLevelStart()
    {
        hudCanvasGroup.interactable = true;
        hudCanvasGroup.blocksRaycasts = true;
        levelsStartDialog.SetActive(false);
        _levelController.CountLevelsTime();
    }
    public void OnCLickPause()
    {
        hudCanvasGroup.interactable = false;
        hudCanvasGroup.blocksRaycasts = false;
        pauseDialog.SetActive(true);
        // The pause dialog appears at once, but time stops one second later. Invoke runs on scaled
        // time, which is still 1 at this point.
        Invoke("timeZero",1F);
    }

    void timeZero()
    {
            Time.timeScale = 0;
        if(AddsManager.Instance)
            AddsManager.Instance.ShowAdds();
    }
    public void OnCLickUnPause()
    {
        // Cancels a pending timeZero, so unpausing within that second is not followed by a freeze.
        CancelInvoke("timeZero");
        Time.timeScale = 1;
        hudCanvasGroup.interactable = true;
        hudCanvasGroup.blocksRaycasts = true;
        pauseDialog.SetActive(false);
    }
    public void OnCLickRateUs()
    {
        RateUS_Popup.instance.btnRateClick();
    }

    public void OnCLickWatchVideo()
    {

        if (AddsManager.Instance)
            AddsManager.Instance.ShowRewardedAd("Continue", 0);
    }

    


    public void OnVideoComplete()
    {
        // Adds what the finished attempt used, then refills time and bullets to the level's full
        // values. For example, a 60-second level with 15 seconds left adds 45.
        timeUsedBeforeVideo += LevelsController.instence.currentLevel.levelsTime - LevelsController.instence.levelsTime;
        bulletUsedBeforeVideo += LevelsController.instence.currentLevel.levelsBullet - LevelsController.instence.levelsBullet;
        
        LevelsController.instence.levelsTime = LevelsController.instence.currentLevel.levelsTime;
        LevelsController.instence.levelsBullet = LevelsController.instence.currentLevel.levelsBullet;
        hudCanvasGroup.interactable = true;
        hudCanvasGroup.blocksRaycasts = true;
        gameOverDialog.SetActive(false);
        LevelsController.isGameOver = false;
        // A player with no stars gets one back; otherwise CountLevelsTime would end the game again
        // immediately.
        if (LevelsController.instence.levelsStar <= 0)
        {
            LevelsController.instence.levelsStar = 1;
        }
        LevelsController.instence.CountLevelsTime();
    }
    

    public void OnCLickReplay()
    {
        Time.timeScale = 1;
        loading.SetActive(true);
        SceneManager.LoadSceneAsync("Gameplay");
        if (AddsManager.Instance)
            AddsManager.Instance.ShowAdds();
    }
    public void OnCLickNextLevel()
    {
       loading.SetActive(true);
        SceneManager.LoadSceneAsync("Gameplay");
        if (AddsManager.Instance)
            AddsManager.Instance.ShowAdds();
    }
    public void OnCLickHome()
    {
        Time.timeScale = 1;
        hudCanvasGroup.interactable = true;
        hudCanvasGroup.blocksRaycasts = true;
        pauseDialog.SetActive(false);
        loading.SetActive(true);
        SceneManager.LoadSceneAsync("Main");
    }

    public void GameOver()
    {
        hudCanvasGroup.interactable = false;
        hudCanvasGroup.blocksRaycasts = false;
        gameOverDialog.SetActive(true);
    }

    public void LevelComplet()
    {
        hudCanvasGroup.interactable = false;
        hudCanvasGroup.blocksRaycasts = false;

        CashText.text = (LevelsController.instence.levelsReward * LevelsController.instence.levelsStar).ToString();
        // Used counts combine this attempt with earlier ones: 12 bullets allowed, 4 left and 5
        // used before a video gives (12-4)+5 = 13.
        usedBulletText.text = ((LevelsController.instence.currentLevel.levelsBullet - LevelsController.instence.levelsBullet)+ bulletUsedBeforeVideo) + string.Empty;
        usedTimeText.text = (LevelsController.instence.currentLevel.levelsTime - LevelsController.instence.levelsTime) + timeUsedBeforeVideo + " sec";

        for (int i = 0; i < playerLevelStar.Length; i++)
        {
            playerLevelStar[i].SetActive(false);
        }
        for (int i = 0; i < LevelsController.instence.levelsStar; i++)
        {
            playerLevelStar[i].SetActive(true);
        }

        // Unlocks the next index and makes it the current level, so Next Level, which reloads
        // Gameplay, starts that level through LevelsController.Awake.
        if(PrefsManager.getCurrentLevelStatus(PrefsManager.getCurrentLevel()+1)!=PrefsManager.unLocked)
        PrefsManager.setCurrentLevelStatus(PrefsManager.getCurrentLevel() + 1, PrefsManager.unLocked);

        PrefsManager.setCurrentLevel(PrefsManager.getCurrentLevel() + 1);

        levelCompleteDialog.SetActive(true);

        // The rate prompt check runs 1.5 seconds after the dialog appears.
        Invoke("adsCall", 1.5f);
    }


    void adsCall()
    {

        if (RateUS_Popup.instance) {
            RateUS_Popup.instance.CheckRateUS();
        }
    }


}
