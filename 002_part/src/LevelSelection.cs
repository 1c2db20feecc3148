/*
 * Sets up one level button on the selection screen from saved progress. A locked level shows a
 * lock and a disabled button. An unlocked but uncompleted level shows no stars and a placeholder
 * time. A completed level shows its best time and earned stars. loadLevel stores the chosen index
 * and loads the Gameplay scene, where LevelsController reads it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelSelection : MonoBehaviour
{

    public int levelNo;
    public Text levelTxt;
    public GameObject levelLock,starPanel;
    public GameObject[] star;
    public Text levelTimeText;
    /// <summary>
    /// Caches the Button before OnEnable and Start use it; Unity runs Awake before both.
    /// </summary>
    void Awake()
    {
        levelButton = gameObject.GetComponent<Button>();
       
    }
    [HideInInspector]
    public Button levelButton;
    /// <summary>
    /// Repeats the status check each time the button is enabled, so a reactivated panel picks up
    /// newly unlocked or completed levels. Unlike Start, the locked case here also hides the star
    /// panel.
    /// </summary>
    void OnEnable()
    {
        if (PrefsManager.getCurrentLevelStatus(levelNo) != PrefsManager.unLocked)
        {
            levelLock.SetActive(true);
            starPanel.SetActive(false);
            levelButton.interactable = false;
        }
        else
        {

            levelLock.SetActive(false);
            levelButton.interactable = true;
            if (PrefsManager.getLevelCompleteStatus(levelNo)==PrefsManager.completed)
            {
                // The saved best time is the largest number of seconds left, as written by
                // LevelsController.LevelComplete, not the time spent.
                levelTimeText.text = PrefsManager.getLevelBestTime(levelNo) + " sec";
                starPanel.SetActive(true);
                for (int i = 0; i < star.Length; i++)
                {
                    star[i].SetActive(false);
                }
                // Turns on as many icons as saved stars; expects the saved count to fit the star
                // array.
                for (int i = 0; i < PrefsManager.getLevelsStars(levelNo); i++)
                {
                    star[i].SetActive(true);
                }
            }
            else
            {
                for (int i = 0; i < star.Length; i++)
                {
                    star[i].SetActive(false);
                }
                levelTimeText.text = "--:--";
            }
        }
    }
    void Start()
    {
        
        // levelNo is zero-based, so index 0 is labelled 1.
        levelTxt.text = (levelNo+1) + string.Empty;
        if (PrefsManager.getCurrentLevelStatus(levelNo) != PrefsManager.unLocked)
        {
            levelLock.SetActive(true);
            levelButton.interactable = false;
        }
        else
        {

            levelLock.SetActive(false);
            levelButton.interactable = true;
            if (PrefsManager.getLevelCompleteStatus(levelNo) == PrefsManager.completed)
            {
                levelTimeText.text = PrefsManager.getLevelBestTime(levelNo)+" sec";
                starPanel.SetActive(true);
                for (int i = 0; i < star.Length; i++)
                {
                    star[i].SetActive(false);
                }
                for (int i = 0; i < PrefsManager.getLevelsStars(levelNo); i++)
                {
                    star[i].SetActive(true);
                }
            }
            else
            {
                for (int i = 0; i < star.Length; i++)
                {
                    star[i].SetActive(false);
                }
                levelTimeText.text = "--:--";
            }
        }
    }

    public void loadLevel()
    {
        PrefsManager.setCurrentLevel(levelNo);
        SceneManager.LoadSceneAsync("Gameplay");

    }



}
