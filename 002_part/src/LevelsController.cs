/*
 * Builds the selected level at scene start and holds the live counters that BottleHit and
 * GamePlayUIController read and change. Awake instantiates the level prefab at the saved index,
 * activates its environment and first wave, and copies its limits into fields. CountLevelsTime
 * then ticks once per second through Invoke, lowering stars at the set times and ending the game
 * at zero time or zero stars. LevelComplete saves cash, status, best time and stars.
 */
using UnityEngine;

public class LevelsController : MonoBehaviour
{

    public GameObject[] levels;
    public GamePlayUIController _UIController;

    /// <summary>
    /// levelsWave is the zero-based active wave, wavesEnemy is the number of enemies left in it,
    /// and levelsStar is the star count, which starts at 3.
    /// </summary>
    [HideInInspector]
    public int levelsWave,wavesEnemy,levelsStar= 3;
    private int levelTotalEnemy;
    [HideInInspector]
    public int wavesFriendly,levelsTime, levelsMin3StarTime,levelsMin2StarTime, levelsBullet,levelsReward;

    [HideInInspector]
    public Level currentLevel;

    public static LevelsController instence = null;

    public GameObject[] environments;
    public GameObject ourPlayer;

    void Awake()
    {
        instence = gameObject.GetComponent<LevelsController>();

        for(int i = 0; i < environments.Length; i++)
        {
            environments[i].SetActive(false);
        }

        // The saved current-level index selects the prefab, so it must be a valid index into
        // levels.
        GameObject a = Instantiate(levels[PrefsManager.getCurrentLevel()], levels[PrefsManager.getCurrentLevel()].transform.position, levels[PrefsManager.getCurrentLevel()].transform.rotation) as GameObject;     
        levelsWave = 0;
        levelsStar = 3;
        environments[a.GetComponent<Level>().environment].SetActive(true);
        int e = a.GetComponent<Level>().levelsWave.Length;
        levelTotalEnemy = 0;
        // Sums enemies over all waves for the start dialog's bottle total; for example, waves of
        // 3, 4 and 5 give 12.
        for(int i = 0; i < e; i++)
        {
            levelTotalEnemy = levelTotalEnemy + a.GetComponent<Level>().levelsWave[i].levelsEnemy;
        }
         
            wavesEnemy = a.GetComponent<Level>().levelsWave[levelsWave].levelsEnemy;
            wavesFriendly = a.GetComponent<Level>().levelsWave[levelsWave].levelsFriendly;
            

        
        levelsTime = a.GetComponent<Level>().levelsTime;
        levelsMin3StarTime = a.GetComponent<Level>().star1MinTime;
        levelsMin2StarTime = a.GetComponent<Level>().star2MinTime;
        levelsBullet = a.GetComponent<Level>().levelsBullet;
        levelsReward = a.GetComponent<Level>().levelsCashFor1Star;
        currentLevel = a.GetComponent<Level>();

        ourPlayer.transform.position = a.GetComponent<Level>().playerTransform.position;
        ourPlayer.transform.rotation = a.GetComponent<Level>().playerTransform.rotation;

        // Hides every wave, then shows only wave 0; BottleHit activates later waves.
        for(int i = 0; i <currentLevel.levelsWave.Length; i++)
        {
            currentLevel.levelsWave[i].waveParent.SetActive(false);
        }

        currentLevel.levelsWave[levelsWave].waveParent.SetActive(true);

    }

    public static bool isGameOver, isLevelComplete;
    /// <summary>
    /// The flags are static and outlive a scene reload, so they are cleared on enable; otherwise an
    /// earlier game's state would block the new countdown.
    /// </summary>
    void OnEnable()
    {
        isGameOver = false;
        isLevelComplete = false;
    }
    
    void Start()
    {
        _UIController.showStartLevel(levelTotalEnemy, levelsBullet,levelsTime);
    }

    public void CountLevelsTime()
    {
        if(levelsStar <= 0)
        {
            _UIController.GameOver();
                isGameOver = true;
            return;
        }

        if(levelsTime >0 && isLevelComplete ==false && isGameOver == false)
        {
            // Runs once per second while time remains. With 60 seconds, star1MinTime 40 and
            // star2MinTime 20, one star is lost at 40 seconds left and the count is set to 1 at
            // 20. The checks use the value before each decrement.
            if(levelsTime == levelsMin3StarTime)
            {
                levelsStar--;
                Debug.Log("Star: " +levelsStar);
            }else if (levelsTime == levelsMin2StarTime)
            {
                levelsStar = 1;
                Debug.Log("Star: " + levelsStar);
            }
            levelsTime--;
            Invoke("CountLevelsTime",1);
        }else if(levelsTime <= 0 && isLevelComplete ==false && isGameOver == false)
            {
            _UIController.GameOver();
            isGameOver = true;
        }
    }
    
    public void LevelComplete()
    {
        // setTotalCash adds to the saved total; 50 per star with 2 stars adds 100.
        PrefsManager.setTotalCash(levelsReward * levelsStar);
        
        PrefsManager.setLevelCompleteStatus(PrefsManager.getCurrentLevel(), PrefsManager.completed);

        // A higher count of seconds left replaces the stored best time; stars are saved only when
        // higher than before.
        if(PrefsManager.getLevelBestTime(PrefsManager.getCurrentLevel()) < levelsTime)
        PrefsManager.setLevelBestTime(PrefsManager.getCurrentLevel(), levelsTime);

        if (PrefsManager.getLevelsStars(PrefsManager.getCurrentLevel()) < levelsStar)
            PrefsManager.setLevelsStars(PrefsManager.getCurrentLevel(), levelsStar);



        
        _UIController.LevelComplet();
        isLevelComplete = true;
    }

    public void LevelFaild()
    {
        _UIController.GameOver();
        isGameOver = true;
    }

}
