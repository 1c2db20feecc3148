/*
 * Drives a full-screen Image overlay in fadeColor. On Awake it fades from opaque to transparent
 * and then hides the Image, and FadeScreen replays that fade. LoadScene makes the overlay opaque,
 * then loads a scene by build index.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ScreenFade : MonoBehaviour
{
	public float Speed;
	public Color fadeColor;
	Image image;
	public static ScreenFade instance;


	void Awake ()
	{
		// Static handle; each ScreenFade that wakes overwrites it.
		instance = GetComponent<ScreenFade>();
		image = GetComponent<Image>();
		if(image)
		{
			StartCoroutine(fadeOut());
		}
	}

	public void LoadScene (int sceneName)
	{
		StartCoroutine(fadeIn(sceneName));
	}


	IEnumerator fadeIn (int sceneNumber)
	{
		image.color = new Color(fadeColor.r, fadeColor.g, fadeColor.b, 1);
		yield return new WaitForSeconds(Time.deltaTime);
		SceneManager.LoadScene(sceneNumber);

	}

	IEnumerator fadeScreen ()
	{
		
		float count = 0.0f;

		yield return new WaitForSeconds(Time.deltaTime);
	}

	public void FadeScreen ()
	{
		if(image)
		{
			image.enabled = true;
			image.color = new Color(fadeColor.r, fadeColor.g, fadeColor.b, 1);
			StartCoroutine(fadeOut());
		}
	}

	IEnumerator fadeOut ()
	{
		image.color = new Color(fadeColor.r, fadeColor.g, fadeColor.b, 1);
		image.enabled = true;


		float count = 0.0f;
		while (true)
		{
			yield return new WaitForSeconds(Time.deltaTime);
			// Speed is the alpha lost per step: Speed 0.5 gives alpha 0.5, then 0, and ends after
			// two steps.
			count += Speed;
			image.color = new Color(fadeColor.r, fadeColor.g, fadeColor.b, 1 - count);
			// Stops once count passes 0.8, so the last alpha set can be up to 0.2 before the Image
			// is disabled.
			if (count > 0.8f)
				break;
		}
		image.enabled = false;

	}
}
