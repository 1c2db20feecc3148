/*
 * Title menu. Start reads saved progress from PlayerPrefs. Continue turns on the next round's
 * shield, bomb and bonus flags by level, restores Target and Score, then loads "Main". New game
 * resets the keys and loads "Main". Quit, from the button or Escape, clears PlayerPrefs but
 * rewrites four progress keys first.
 */
using UnityEngine;

[System.Serializable]
public class Startup : MonoBehaviour {
	public GUIStyle startgameStyle;
	public GUIStyle quitStyle;
	public GUIStyle textStyle;
	public GUIStyle blackStyle;
	public GUIStyle continueStyle;

	public Texture2D background;

	int level ;
	int target;
	public int shieldLevel;
	public int bombLevel;
	public int bonusLevelInterval;
	int incFactor = 20;

	int levelEndScore ;
	int thighScore;

	int buttonHeight ;
	int buttonWidth ;


	public void Start(){
		// HighScore, Level, LevelEndScore and Target are cached here because quitting rewrites
		// them after DeleteAll.
		thighScore = PlayerPrefs.GetInt("HighScore",0);
		
		buttonHeight = Screen.height/12;
		buttonWidth = (int) (buttonHeight * 3.54f);
						
		level = PlayerPrefs.GetInt("Level",1);
		levelEndScore = PlayerPrefs.GetInt("LevelEndScore",0);
		target = PlayerPrefs.GetInt("Target",0);


	}

	public void Update(){
		if(Input.GetKey(KeyCode.Escape)){
			print("Quit");
			// Escape does the same as the quit button: everything else, including Score and the
			// round flags, is lost.
			PlayerPrefs.DeleteAll();
			PlayerPrefs.SetInt("Level",level);
			PlayerPrefs.SetInt("LevelEndScore",levelEndScore);
			PlayerPrefs.SetInt("HighScore",thighScore);
			PlayerPrefs.SetInt("Target",target);
			
			Application.Quit();
		} 
	}

	public void OnGUI(){
		
		GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),background);
		 
        // Everything inside the group is placed relative to its top, at Screen.height/5.5 + 40; on
        // a 720-pixel screen that is about 171.
        GUI.BeginGroup (new Rect ((Screen.width/2)-(buttonWidth/2), Screen.height/5.5f + 40 ,buttonWidth,Screen.height - Screen.height/5.5f));
        
        
        GUI.Label (new Rect(0, 0, buttonWidth, 40), "Stage 1" , blackStyle);
        GUI.Label (new Rect(0, 3, buttonWidth, 40), "Stage 1" , textStyle);
        
        GUI.Label (new Rect(0, 40, buttonWidth, 40), "Target : " + 50 , blackStyle);
        GUI.Label (new Rect(0, 43, buttonWidth, 40), "Target : " + 50 , textStyle);
        
        
        // Continue appears only when a positive LevelEndScore was saved; otherwise the menu shows
        // only the new-game and quit buttons.
        if(levelEndScore > 0){
        	if(GUI.Button (new Rect(0,80,buttonWidth,buttonHeight), "", continueStyle)){
        		// Thresholds are inclusive, e.g. with shieldLevel 3 every level from 3 up gets
        		// shields.
        		if (level >= shieldLevel) {
                   PlayerPrefs.SetInt("isShield" , 1);   
                }
                if (level >= bombLevel) {
                   PlayerPrefs.SetInt("isBomb" , 1);   
                }
                // For example, with an interval of 5, levels 5, 10 and so on become bonus rounds,
                // which GameController then runs without bombs or shields.
                if(level >  0 && level%bonusLevelInterval == 0){
					PlayerPrefs.SetInt("isBonus", 1);
				}
				PlayerPrefs.SetInt("Target", target);
				// The round starts from the score saved at the end of the last level.
				PlayerPrefs.SetInt("Score", levelEndScore);
				Application.LoadLevel("Main");
			}
			
			if(GUI.Button (new Rect(0, buttonHeight + 95, buttonWidth, buttonHeight), "", startgameStyle)){
				// A new game starts at level 1 with a target of 50, score 0, a 60-second limit and
				// all round flags off.
				PlayerPrefs.SetInt("Score", 0);
				PlayerPrefs.SetInt("Level", 1);
				PlayerPrefs.SetInt("LevelEndScore", 0);
				PlayerPrefs.SetInt("Target", 50);
				PlayerPrefs.SetInt("TimeLimit" , 60);
				PlayerPrefs.SetInt("isBomb", 0);
				PlayerPrefs.SetInt("isShield", 0);
				PlayerPrefs.SetInt("isBonus", 0);
				Application.LoadLevel("Main");
			}
		}
		else{
			if(GUI.Button (new Rect(0, buttonHeight + 95,buttonWidth,buttonHeight), "", startgameStyle)){
				PlayerPrefs.SetInt("Score", 0);
				PlayerPrefs.SetInt("Level", 1);
				PlayerPrefs.SetInt("LevelEndScore", 0);
				PlayerPrefs.SetInt("Target", 50);
				PlayerPrefs.SetInt("TimeLimit" , 60);
				PlayerPrefs.SetInt("isBomb", 0);
				PlayerPrefs.SetInt("isShield", 0);
				PlayerPrefs.SetInt("isBonus", 0);
				Application.LoadLevel("Main");
			}
		}
		
		if(GUI.Button (new Rect(0,(2*buttonHeight) + 110,buttonWidth,buttonHeight), "", quitStyle)){
          
			PlayerPrefs.DeleteAll();
			PlayerPrefs.SetInt("Level",level);
			PlayerPrefs.SetInt("LevelEndScore",levelEndScore);
			PlayerPrefs.SetInt("HighScore",thighScore);
			PlayerPrefs.SetInt("Target",target);
			
			Application.Quit();
		}

		GUI.EndGroup();
	}
    public void Main()
    {
    }
}
