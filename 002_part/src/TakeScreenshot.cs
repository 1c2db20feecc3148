/*
 * On Return, saves a screenshot at six times resolution under the first unused numbered PNG name.
 */
using UnityEngine;
using System.IO;

public class TakeScreenshot : MonoBehaviour
{
	private int screenshotCount;

	void Update ()
	{
		if(Input.GetKeyDown(KeyCode.Return))
		{
			string filename;

			do
			{
				screenshotCount++;
				filename = "screenshot" + screenshotCount + ".png";
			}
			while(File.Exists(filename));

			Application.CaptureScreenshot(filename,6);
		}
	}
}
