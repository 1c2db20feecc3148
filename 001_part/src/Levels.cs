/*
 * Decides at level end whether the stage was cleared and shows the result screen. Start reads
 * Score, LevelEndScore and Level from PlayerPrefs and computes the target. On a clear it saves the
 * level-end score and high score, advances the level and computes the next target, then sets the
 * unlock flags. OnGUI draws either the clear screen with a counting-up score or the failed screen.
 * Its buttons write the PlayerPrefs that the next scene reads, then load that scene or quit.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;
[Serializable]
public class Levels : MonoBehaviour
{
    private int level;

    private int score;

    private int incFactor;

    private bool clear;

    private int lastLevelScore;

    private int thighScore;

    public int shieldLevel;

    public int bombLevel;

    public int bonusLevelInterval;

    public Texture2D background;

    public GUIStyle textStyle;

    public GUIStyle blackStyle;

    public GUIStyle restartStyle;

    public GUIStyle retryStyle;

    public GUIStyle nextStyle;

    public GUIStyle quitStyle;

    private int buttonHeight;

    private int buttonWidth;

    private int target;

    private float fScore;

    private int iScore;

    public Levels()
    {
        // incFactor sets how fast targets grow; see the formula in Start.
        incFactor = 20;
    }

    public virtual void Start()
    {
        score = PlayerPrefs.GetInt("Score", 0);
        lastLevelScore = PlayerPrefs.GetInt("LevelEndScore", 0);
        level = PlayerPrefs.GetInt("Level", 1);
        if (level == 1)
        {
            target = 50;
        }
        else
        {
            // Target is level * (50 + level * incFactor); with incFactor 20, level 2 gives 2 * 90
            // = 180 and level 3 gives 3 * 110 = 330.
            target = (level * (50 + (level * incFactor)));
        }

        // Every fourth level counts as cleared whatever the score, and a score equal to the target
        // does not clear.
        if ((score > target) || (level % 4) == 0)
        {
            clear = true;
            PlayerPrefs.SetInt("LevelEndScore", score);
            thighScore = PlayerPrefs.GetInt("HighScore", 0);
            if (score > thighScore)
            {
                PlayerPrefs.SetInt("HighScore", score);
            }

            // The level advances here, so later code sees the next level; the clear screen shows
            // level - 1 as the stage just finished.
            level++;
            target = (level * (50 + (level * incFactor)));
        }

        // Unlocks are set only to 1 here; a flag stays on until the next round uses it, a new game
        // clears it or preferences are wiped.
        if (level >= shieldLevel)
        {
            PlayerPrefs.SetInt("isShield", 1);
        }

        if (level >= bombLevel)
        {
            PlayerPrefs.SetInt("isBomb", 1);
        }

        if ((level % bonusLevelInterval) == 0)
        {
            PlayerPrefs.SetInt("isBonus", 1);
        }

        // This is read again after the possible high-score update, so buttons that wipe
        // preferences restore the newest value.
        thighScore = PlayerPrefs.GetInt("HighScore", 0);
        buttonHeight = (Screen.height / 12);
        buttonWidth = (int)(buttonHeight * 3.54f);
    }

    public virtual void OnGUI()
    {
        GUI.DrawTexture(new Rect(0, 0, (float)Screen.width, (float)Screen.height), (Texture)background);
        // The group is twice a button wide and centered; buttons sit at buttonWidth / 2 inside it
        // so they appear centered.
        GUI.BeginGroup(new Rect((Screen.width / 2 - buttonWidth), (Screen.height / 5.5f + 40), (buttonWidth * 2), (Screen.height - Screen.height / 5.5f)));
        int savedLevel = default(int);
        if (this.clear)
        {
            GUI.Label(new Rect(0, 0, (buttonWidth * 2), 40), RuntimeServices.op_Addition(RuntimeServices.op_Addition("Stage ", (level - 1).ToString()), " Clear"), blackStyle);
            GUI.Label(new Rect(0, 3, (buttonWidth * 2), 40), RuntimeServices.op_Addition(RuntimeServices.op_Addition("Stage ", (level - 1).ToString()), " Clear"), textStyle);
            // fScore climbs by 3 per OnGUI call and is clamped to score, so a score of 10 shows 3,
            // 6, 9, then 10.
            if (!(fScore >= score))
            {
                fScore += 3;
                if (!(fScore <= score))
                {
                    fScore = score;
                }

                iScore = Mathf.FloorToInt(fScore);
            }

            GUI.Label(new Rect(0, 40, (buttonWidth * 2), 40), RuntimeServices.op_Addition("Your Score : ", iScore.ToString()), blackStyle);
            GUI.Label(new Rect(0, 43, (buttonWidth * 2), 40), RuntimeServices.op_Addition("Your Score : ", iScore.ToString()), textStyle);
            GUI.Label(new Rect(0, 80, (buttonWidth * 2), 40), RuntimeServices.op_Addition("High Score : ", PlayerPrefs.GetInt("HighScore", 0).ToString()), blackStyle);
            GUI.Label(new Rect(0, 83, (buttonWidth * 2), 40), RuntimeServices.op_Addition("High Score : ", PlayerPrefs.GetInt("HighScore", 0).ToString()), textStyle);
            // On a bonus level the next-target line is replaced by a bonus notice;
            // bonusLevelInterval must be nonzero here and in Start.
            if ((level > 0) && (level % bonusLevelInterval) == 0)
            {
                GUI.Label(new Rect(0, 120, (buttonWidth * 2), 40), "Bonus Stage", blackStyle);
                GUI.Label(new Rect(0, 123, (buttonWidth * 2), 40), "Bonus Stage", textStyle);
            }
            else
            {
                GUI.Label(new Rect(0, 120, (buttonWidth * 2), 40), RuntimeServices.op_Addition("Next Target : ", target.ToString()), blackStyle);
                GUI.Label(new Rect(0, 123, (buttonWidth * 2), 40), RuntimeServices.op_Addition("Next Target : ", target.ToString()), textStyle);
            }

            if (GUI.Button(new Rect((buttonWidth / 2), 170, (float)buttonWidth, (float)buttonHeight), string.Empty, nextStyle))
            {
                // The advanced level and its target are saved so the next round plays them.
                PlayerPrefs.SetInt("Level", level);
                PlayerPrefs.SetInt("Target", target);
                Application.LoadLevel("main");
            }

            if (GUI.Button(new Rect((buttonWidth / 2), (buttonHeight + 190), (float)buttonWidth, (float)buttonHeight), string.Empty, restartStyle))
            {
                PlayerPrefs.DeleteAll();
                Application.LoadLevel("Startup");
                PlayerPrefs.SetInt("HighScore", thighScore);
            }

            if (GUI.Button(new Rect((buttonWidth / 2), (2 * buttonHeight + 210), (float)buttonWidth, (float)buttonHeight), string.Empty, quitStyle))
            {
                // Level in preferences still holds the finished level here, since only Next writes
                // the advanced one.
                savedLevel = PlayerPrefs.GetInt("Level", 1);
                PlayerPrefs.DeleteAll();
                PlayerPrefs.SetInt("Level", savedLevel);
                // LevelEndScore is written from score, which Start already stored for this clear.
                PlayerPrefs.SetInt("LevelEndScore", score);
                PlayerPrefs.SetInt("HighScore", thighScore);
                PlayerPrefs.SetInt("Target", target);
                Application.Quit();
            }
        }
        else
        {
            GUI.Label(new Rect(0, 0, (buttonWidth * 2), 40), "Stage Failed", blackStyle);
            GUI.Label(new Rect(0, 3, (buttonWidth * 2), 40), "Stage Failed", textStyle);
            GUI.Label(new Rect(0, 40, (buttonWidth * 2), 40), RuntimeServices.op_Addition("Score ", score.ToString()), blackStyle);
            GUI.Label(new Rect(0, 43, (buttonWidth * 2), 40), RuntimeServices.op_Addition("Score ", score.ToString()), textStyle);
            if (GUI.Button(new Rect((buttonWidth / 2), 100, (float)buttonWidth, (float)buttonHeight), string.Empty, retryStyle))
            {
                // Retry rolls the score back to the value saved at the previous level end,
                // dropping the points from the failed round.
                PlayerPrefs.SetInt("Score", lastLevelScore);
                Application.LoadLevel("Main");
            }

            if (GUI.Button(new Rect((buttonWidth / 2), (buttonHeight + 110), (float)buttonWidth, (float)buttonHeight), string.Empty, restartStyle))
            {
                // DeleteAll also removes the high score, so it is rewritten from the copy read in
                // Start.
                PlayerPrefs.DeleteAll();
                PlayerPrefs.SetInt("HighScore", thighScore);
                Application.LoadLevel("Startup");
            }

            if (GUI.Button(new Rect((buttonWidth / 2), (2 * buttonHeight + 120), (float)buttonWidth, (float)buttonHeight), string.Empty, quitStyle))
            {
                // These are read before DeleteAll so the resume keys survive it.
                int currentLevel = PlayerPrefs.GetInt("Level", 1);
                int levelEndScore = PlayerPrefs.GetInt("LevelEndScore", 0);
                PlayerPrefs.DeleteAll();
                PlayerPrefs.SetInt("Level", currentLevel);
                PlayerPrefs.SetInt("LevelEndScore", levelEndScore);
                PlayerPrefs.SetInt("HighScore", thighScore);
                PlayerPrefs.SetInt("Target", target);
                Application.Quit();
            }
        }

        GUI.EndGroup();
    }

    public virtual void Main()
    {
    }
}
