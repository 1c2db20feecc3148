/*
 * Runs one level's session. Awake reads the chosen level, the target count and the time limit from
 * PlayerPrefs, and Update counts the timer down. The round ends when the timer runs out, when
 * PlayerDead is called, or when LevelCompleted is called. The end coroutines set the static isOver
 * flag, record the outcome and progress in PlayerPrefs, and then load the Main scene. Score and
 * bonus calls from gameplay write straight to PlayerPrefs so that Main can read them. Hud opens
 * the pause menu and freezes time, and that menu calls back into setPauseStatus and
 * pauseButtonsAction.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using System;
using UnityEngine.AI;

public class GamePlayController : MonoBehaviour
{
    /// <summary>
    /// Static, so it outlives the scene; Awake clears it so each level's timer runs.
    /// </summary>
    public static bool isOver = false;
	public int level;
	public bool LoadThisLevel;
	public int size;
	public AudioClip click;
	public GameObject pauseMenu;
	public NavMeshAgent agent;
	public int chiefs, rangers, commandors, soldiers;
	public float time;
	public AudioSource Musics;
	public GameObject PopObj;
	public GameObject ObjectivePanel;
	private bool isGameStarted;
	public Text GameTimerTxt;
	public int total_target; 
	private bool isLoading;
	public GameObject LoadingObj;
	public GameObject ControllerObj;
	public Text hitText;
	public Text targetText;
	public Text scoreTxt;
	public Image blacky;
	private string action;
	private int targetKilled;
    private bool isTimeUp;
	public Text progressTxt;
	private int targetKilledShotgun;
	private int myScore;
	private int myBonus;
	public GameObject CanvasObj;
	public bool isPause;

	public void UpdatePressText(int value)
    {
        progressTxt.text = value + " Remaining";
    }

    public void PlayerDead()
    {
        // OnGameOver also sets isOver before its first wait, and that blocks Update from starting
        // a second game-over while the delay runs.
        isGameStarted = false;
        StartCoroutine(OnGameOver());
    }

    void Awake()
	{
		// Music plays only when the stored string is exactly "True". A missing key reads as empty,
		// so it stops the music.
		if(PlayerPrefs.GetString("Musics").Equals("True"))
		{
			Musics.Play();
		}else
		{
			Musics.Stop();
		}
		// The near-instant fade hides the black overlay at level start, and the hit text also
		// starts hidden.
		blacky.CrossFadeAlpha(0f, 0.01f, true);
		isPause = false;
		hitText.CrossFadeAlpha(0f, 1f, true);
		// Stored level numbers are one-based per season-and-series key, so a stored 3 becomes
		// level 2 here.
		level = PlayerPrefs.GetInt (PlayerPrefs.GetString("GPSeason")+PlayerPrefs.GetString("GPSeries")+"_Level") - 1;
		total_target = PlayerPrefs.GetInt ("GP"+PlayerPrefs.GetString ("GPTarget"));
		// The bonus is zeroed for each level, and addBonus and addScoreBonus then add to it.
		PlayerPrefs.SetInt ("LevelBonus", 0);

		// Time.timeScale persists across scene loads, so it is reset here in case an earlier scene
		// left it at 0.
		Time.timeScale = 1;
		time = PlayerPrefs.GetFloat ("GPTime");
		// A missing GPTime reads as 0, so the fallbacks apply: level 0 and a 90-second limit.
		if (time <= 0) 
		{
			level = 0;
			time = 90;
		}
		isGameStarted = true;
		isOver = false;
	}

	void Update()
	{
		// While paused, the countdown and the timer text do not advance at all.
		if(isPause)
		{
			return;
		} 
		if(isGameStarted && !isOver)
		{
			time -= Time.deltaTime;
			// For example, time 125.4 gives minutes 2, hours 0 and seconds 5, shown as "00:2:05".
			// Minutes count the total minutes and are not reduced modulo 60.
			var minutes = Mathf.FloorToInt(time / 60F);
			var hours = Mathf.FloorToInt(minutes / 60F);
			var seconds = Mathf.FloorToInt(time - minutes * 60);
			GameTimerTxt.text = string.Format("{00:00}:{01:0}:{02:00}", hours, minutes, seconds);
            // Less than one second left counts as time up. Pinning time at 0 and clearing
            // isGameStarted makes this branch fire only once.
            if(time<1f)
            {
                time = 0;
                isGameStarted = false;
                StartCoroutine(OnGameOver());
            }
		}
	}

	public void addBonus(int value){
		PlayerPrefs.SetInt ("LevelBonus", PlayerPrefs.GetInt ("LevelBonus")+value);
	}

	/// <summary>
	/// The name fades in over 0.2 s, and delayed fades it out two seconds later. Each call starts
	/// its own fade-out coroutine.
	/// </summary>
	public void getHitPoint(string name){
		hitText.text = name + " Shot";
		hitText.CrossFadeAlpha(1f, 0.2f, true);
		StartCoroutine (delayed ());
	}
	IEnumerator delayed()
	{
		yield return new WaitForSeconds (2f);
		hitText.CrossFadeAlpha(0f, 0.2f, true);
	}

	/// <summary>
	/// This shows the given score directly and leaves the running total myScore untouched.
	/// </summary>
	public void getHitScore(int score){
		scoreTxt.text = score.ToString();
	}
	/// <summary>
	/// myScore and myBonus are totals for this scene only. The score is saved as PlayerGameScore,
	/// and the bonus is added to the stored LevelBonus that Awake zeroed.
	/// </summary>
	public void addScoreBonus(int score,int bonus){
		myScore += score;
		myBonus += bonus;
		scoreTxt.text = myScore.ToString ();
		PlayerPrefs.SetInt ("PlayerGameScore", myScore);
		PlayerPrefs.SetInt ("LevelBonus", PlayerPrefs.GetInt ("LevelBonus")+bonus);
	}

	/// <summary>
	/// isOver is set before the first yield, so other scripts see it in the same frame. A Daily
	/// round is marked not done, and Main loads one second later.
	/// </summary>
	public IEnumerator OnGameOver(){
		PlayerPrefs.SetString ("GameStatus", "GameOver");
		isOver = true;
		if (PlayerPrefs.GetString ("GPSeries") == "Daily") {
			GameConstants.setDailyMission ("NotDone");
		}
		yield return new WaitForSeconds (1f);
		showLoadingBar ("gameover");
	}

	public void LevelCompleted()
	{
		StartCoroutine(OnGameUp());
	}
    
	IEnumerator OnGameUp()
	{
		// Both flags are set before the waits, so the timer cannot also declare game over during
		// the four seconds before Main loads.
		isOver = true;
		PlayerPrefs.SetString ("GameStatus", "GameUp");
		isGameStarted = false;
		yield return new WaitForSeconds (2f);

		if (PlayerPrefs.GetString ("GPSeries") == "Daily") {
			GameConstants.setDailyMission ("Done");
			// The completion moment is stored as DateTime binary, with 86400 seconds (24 hours)
			// remaining.
			PlayerPrefs.SetString ("DailyMissionTime", DateTime.Now.ToBinary ().ToString ());
			PlayerPrefs.SetFloat ("DailyMissionRemainingTime", 24f * 60f * 60f);
			// The next level unlocks only when the finished level is the newest unlocked one. With
			// _Level 3 and _LevelComp 4, LevelComp becomes 5, but a replay of level 3 with
			// LevelComp 6 changes nothing. From level 5 on, LevelComp is set to 2.
			if (PlayerPrefs.GetInt (PlayerPrefs.GetString ("GPSeason") + PlayerPrefs.GetString ("GPSeries") + "_Level") < 5) {
				if (PlayerPrefs.GetInt (PlayerPrefs.GetString ("GPSeason") + PlayerPrefs.GetString ("GPSeries") + "_LevelComp") - PlayerPrefs.GetInt (PlayerPrefs.GetString ("GPSeason") + PlayerPrefs.GetString ("GPSeries") + "_Level") == 1) {
					PlayerPrefs.SetInt (PlayerPrefs.GetString ("GPSeason") + PlayerPrefs.GetString ("GPSeries") + "_LevelComp", PlayerPrefs.GetInt (PlayerPrefs.GetString ("GPSeason") + PlayerPrefs.GetString ("GPSeries") + "_LevelComp") + 1);
				}
			} else {
				PlayerPrefs.SetInt (PlayerPrefs.GetString ("GPSeason") + PlayerPrefs.GetString ("GPSeries") + "_LevelComp", 2);
			}
		} else if (PlayerPrefs.GetString ("GPSeries") == "Support") {
			GameConstants.setGameContracts ();
			if (PlayerPrefs.GetInt (PlayerPrefs.GetString ("GPSeason") + PlayerPrefs.GetString ("GPSeries") + "_Level") < 10) {
				if (PlayerPrefs.GetInt (PlayerPrefs.GetString ("GPSeason") + PlayerPrefs.GetString ("GPSeries") + "_LevelComp") - PlayerPrefs.GetInt (PlayerPrefs.GetString ("GPSeason") + PlayerPrefs.GetString ("GPSeries") + "_Level") == 1) {
					PlayerPrefs.SetInt (PlayerPrefs.GetString ("GPSeason") + PlayerPrefs.GetString ("GPSeries") + "_LevelComp", PlayerPrefs.GetInt (PlayerPrefs.GetString ("GPSeason") + PlayerPrefs.GetString ("GPSeries") + "_LevelComp") + 1);
				}
			} else {
				PlayerPrefs.SetInt (PlayerPrefs.GetString ("GPSeason") + PlayerPrefs.GetString ("GPSeries") + "_LevelComp", 2);
			}
		} else if (PlayerPrefs.GetString ("GPSeries") == "Primary") {
			if (PlayerPrefs.GetInt (PlayerPrefs.GetString ("GPSeason") + PlayerPrefs.GetString ("GPSeries") + "_Level") < 10) {
				if (PlayerPrefs.GetInt (PlayerPrefs.GetString ("GPSeason") + PlayerPrefs.GetString ("GPSeries") + "_LevelComp") - PlayerPrefs.GetInt (PlayerPrefs.GetString ("GPSeason") + PlayerPrefs.GetString ("GPSeries") + "_Level") == 1) {
					PlayerPrefs.SetInt (PlayerPrefs.GetString ("GPSeason") + PlayerPrefs.GetString ("GPSeries") + "_LevelComp", PlayerPrefs.GetInt (PlayerPrefs.GetString ("GPSeason") + PlayerPrefs.GetString ("GPSeries") + "_LevelComp") + 1);
				}
			} 
		}

		yield return new WaitForSeconds (2f);
		showLoadingBar ("gameup");
	}

	/// <summary>
	/// The "paused" path relies on action having been set by pauseButtonsAction. It spawns a
	/// Loading bar under the canvas, which starts an async load. Every path adds this scene's play
	/// time to the stored Timer total.
	/// </summary>
	public void showLoadingBar(string gameStatus){
		if (gameStatus.Equals ("paused")) {
			var loader = Instantiate (LoadingObj);
			loader.name = "Loading...";
			if (action.Equals ("replay")) {
				PlayerPrefs.SetFloat("Timer",PlayerPrefs.GetFloat("Timer")+Time.timeSinceLevelLoad);
				// This reloads the current scene by its name.
				loader.GetComponent<Loading>().levelName(Application.loadedLevelName);
			} else if (action.Equals ("main")) {
				PlayerPrefs.SetFloat("Timer",PlayerPrefs.GetFloat("Timer")+Time.timeSinceLevelLoad);
				loader.GetComponent<Loading>().levelName("Main");
				PlayerPrefs.SetString ("GameStatus", "NONE");
			}
			loader.gameObject.transform.SetParent (CanvasObj.transform, false);
		} else if (gameStatus.Equals ("gameover") || gameStatus.Equals ("gameup")) {
			action = gameStatus;
			PlayerPrefs.SetFloat("Timer",PlayerPrefs.GetFloat("Timer")+Time.timeSinceLevelLoad);
			SceneManager.LoadScene ("Main");
		
		}
		
	}


#region Buttons

	/// <summary>
	/// After the click sound, only "replay" and "main" do anything, and any other type is ignored.
	/// </summary>
	public void pauseButtonsAction (string type)
	{
		if(PlayerPrefs.GetString("Sounds").Equals("True"))
		{
			GetComponent<AudioSource>().PlayOneShot(click);
		}
		if (type.Equals ("replay")) {
			action = type;
			showLoadingBar("paused");
		} else if (type.Equals ("main")) {
			action = type;
			showLoadingBar("paused");
		}
	}

	public void setPauseStatus(bool status){
		isPause = status;
	}
	public bool getPauseStatus(){
		return isPause;
	}
	public void Hud (string name)
	{
		if (name.Equals ("pause")) {
			if(PlayerPrefs.GetString("Sounds").Equals("True"))
			{
				GetComponent<AudioSource>().PlayOneShot(click);
			}
			// isPause stops the countdown in Update, and timeScale 0 freezes time-scaled motion.
			// PauseMenu's resume button undoes both.
			isPause = true;
			GameObject Menu = Instantiate (pauseMenu) as GameObject;
			Time.timeScale = 0;
			Menu.transform.SetParent (CanvasObj.transform, false);
			Menu.name = "PauseMenu";
		}
	}
#endregion
}
