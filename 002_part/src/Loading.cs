/*
 * Shows scene-loading progress. showLoadingBar spawns this object and calls levelName, Update
 * copies the async progress into the bar, and the object destroys itself when loading is done.
 */
using UnityEngine;
using UnityEngine.UI;

public class Loading : MonoBehaviour
{
	public Image bar;
	public GameObject DeerModelCam;
	public Camera ModelCamera;
	AsyncOperation a;
	bool isAdd;

	void Start ()
	{
		
	}

	public void levelName (string level)
	{
		a = Application.LoadLevelAsync (level);	
	}

	void Update ()
	{
		bar.fillAmount = a.progress;
		if (a.progress > 0.5f && !isAdd) {
			isAdd = true;
		}
		if (a.isDone) {
			Destroy (gameObject);
		}
	}
}
