/*
 * Shows the game-over screen after a bomb hit. Start reads the score, high score and target from
 * PlayerPrefs once, and every OnGUI call then draws the labels and three buttons. Retry restores
 * the score saved at the last level end and sets the unlock flags again before reloading the game
 * scene. New game wipes everything except the high score, and quit keeps only the keys needed to
 * resume.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;
[Serializable]
public class BombHit : MonoBehaviour
{
    private int score;

    public Texture2D background;

    public GUIStyle textStyle;

    public GUIStyle blackStyle;

    public int lastLevelScore;

    public GUIStyle restartStyle;

    public GUIStyle retryStyle;

    public GUIStyle quitStyle;

    public GUIStyle newgameStyle;

    private int thighScore;

    private int buttonHeight;

    private int buttonWidth;

    private int target;

    public int shieldLevel;

    public int bombLevel;

    public int bonusLevelInterval;

    public virtual void Start()
    {
        lastLevelScore = PlayerPrefs.GetInt("LevelEndScore", 0);
        score = PlayerPrefs.GetInt("Score", 0);
        thighScore = PlayerPrefs.GetInt("HighScore", 0);
        target = PlayerPrefs.GetInt("Target", 0);
        // Sizes scale with screen height: at 720 pixels a button is 60 high and (int)(60 * 3.54) =
        // 212 wide.
        buttonHeight = (Screen.height / 12);
        buttonWidth = (int)(buttonHeight * 3.54f);
    }

    public virtual void OnGUI()
    {
        GUI.DrawTexture(new Rect(0, 0, (float)Screen.width, (float)Screen.height), (Texture)background);
        GUI.BeginGroup(new Rect((Screen.width / 2 - buttonWidth / 2), (Screen.height / 5.5f + 40), buttonWidth, (Screen.height - Screen.height / 5.5f)));
        // Each text is drawn twice, black first and then the styled copy 3 pixels lower over it,
        // which gives a shadow.
        GUI.Label(new Rect(0, 0, (float)buttonWidth, 40), "Booom !!!", blackStyle);
        GUI.Label(new Rect(0, 3, (float)buttonWidth, 40), "Booom !!!", textStyle);
        GUI.Label(new Rect(0, 40, (float)buttonWidth, 40), RuntimeServices.op_Addition("Score ", score.ToString()), blackStyle);
        GUI.Label(new Rect(0, 43, (float)buttonWidth, 40), RuntimeServices.op_Addition("Score ", score.ToString()), textStyle);
        int level = default(int);
        if (GUI.Button(new Rect(0, 100, (float)buttonWidth, (float)buttonHeight), string.Empty, retryStyle))
        {
            PlayerPrefs.SetInt("Score", lastLevelScore);
            level = PlayerPrefs.GetInt("Level", 1);
            if (level >= shieldLevel)
            {
                PlayerPrefs.SetInt("isShield", 1);
            }

            if (level >= bombLevel)
            {
                PlayerPrefs.SetInt("isBomb", 1);
            }

            // bonusLevelInterval must be nonzero, since taking a remainder by zero throws.
            if ((level % bonusLevelInterval) == 0)
            {
                PlayerPrefs.SetInt("isBonus", 1);
            }

            Application.LoadLevel("Main");
        }

        if (GUI.Button(new Rect(0, (buttonHeight + 115), (float)buttonWidth, (float)buttonHeight), string.Empty, newgameStyle))
        {
            // DeleteAll clears the high score too, so it is written back from the value read in
            // Start.
            PlayerPrefs.DeleteAll();
            PlayerPrefs.SetInt("HighScore", thighScore);
            Application.LoadLevel("Startup");
        }

        if (GUI.Button(new Rect(0, (2 * buttonHeight + 130), (float)buttonWidth, (float)buttonHeight), string.Empty, quitStyle))
        {
            // These two are read before DeleteAll because it would otherwise erase them.
            int savedLevel = PlayerPrefs.GetInt("Level", 1);
            int savedLevelEndScore = PlayerPrefs.GetInt("LevelEndScore", 0);
            PlayerPrefs.DeleteAll();
            PlayerPrefs.SetInt("Level", savedLevel);
            PlayerPrefs.SetInt("LevelEndScore", savedLevelEndScore);
            PlayerPrefs.SetInt("HighScore", thighScore);
            PlayerPrefs.SetInt("Target", target);
            Application.Quit();
        }

        GUI.EndGroup();
    }

    public virtual void Main()
    {
    }
}
