/*
 * Backs the pause menu opened by GamePlayController.Hud. The slider saves the sensitivity and
 * applies it to the scene's SmoothMouseLook. Each button puts timeScale back to 1, hands replay or
 * main to GamePlayController, and destroys the menu.
 */
using UnityEngine;
using UnityEngine.UI;

public class PauseMenu : MonoBehaviour
{

	public AudioClip click;
	public Slider SensitivitySlider;
	public SmoothMouseLook mouse;
	
	void Start ()
	{
		mouse = FindObjectOfType<SmoothMouseLook> ();
	}

	public void setValue(float value)
	{
		PlayerPrefs.SetFloat ("sens", value);
		// The lookup repeats here in case Start has not found the SmoothMouseLook yet.
		if (mouse == null) {
			mouse = FindObjectOfType<SmoothMouseLook> ();
		}
		mouse.sensitivity = value;
	}
	
	
	public void ClickButton (string name)
	{
		if (PlayerPrefs.GetString ("Sounds").Equals ("True")) {
			GetComponent<AudioSource>().PlayOneShot (click);
		}

		if (name.Equals ("resume")) {
			FindObjectOfType<GamePlayController> ().setPauseStatus (false);
			Time.timeScale = 1;
		} else if (name.Equals ("replay")) {
			Time.timeScale = 1;
			FindObjectOfType<GamePlayController> ().GetComponent<GamePlayController> ().pauseButtonsAction ("replay");
		} else if(name.Equals("main")) {
			Time.timeScale = 1;
			FindObjectOfType<GamePlayController> ().GetComponent<GamePlayController> ().pauseButtonsAction ("main");

		}
		Destroy (this.gameObject);

	}
}
