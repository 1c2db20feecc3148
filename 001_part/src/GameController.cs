/*
 * Runs one round of a bottle-smashing game. It gives each BottlePlane slot a random bottle
 * texture, spawns a Player projectile at SpwanPoint, and flicks the grabbed projectile along the
 * drag between button press and release. Start reads the round's score and its shield, bomb and
 * bonus flags from PlayerPrefs, then clears those flags. Update drives the countdown, input,
 * shield and bomb spawns, and the refill after every bottle breaks. OnGUI draws the HUD and starts
 * timeUP once time runs out. A replacement projectile is only flagged in DoInput and spawned later
 * in LateUpdate.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class GameController : MonoBehaviour
{
    /// <summary>
    /// Bottels, BrokenBottels and BrokenBottelsAnimation are indexed by the same BootlePattern
    /// values, drawn from 0 to Bottels.Length - 1, so the other two arrays need at least as many
    /// entries as Bottels.
    /// </summary>
    public Texture2D[] Bottels;
    public Texture2D[] BrokenBottels;
    public Material[] BrokenBottelsAnimation;
    public GameObject BrokeAnimation;
    public GameObject Player;

    /// <summary>
    /// One texture index per slot; BottlePlane must have at least maxBottle entries, since every
    /// loop walks slots 0 to maxBottle - 1.
    /// </summary>
    private int[] BootlePattern;
    public bool[] BootleHits;
    public int maxBottle;

    public GameObject[] BottlePlane;
    public Transform SpwanPoint;
    public bool ForceAdded;

    /// <summary>
    /// Counts GotHit calls since the last refill: reaching maxBottle triggers AllNewBottle, and
    /// reaching 5 removes any shield.
    /// </summary>
    private int HitCount;
    private Vector3 touchStart;
    private Vector3 touchEnd;
    /// <summary>
    /// Set only when the press landed on a projectile, so a release flicks something only after a
    /// valid grab.
    /// </summary>
    private bool touched;

    private RaycastHit hit;
    private GameObject CurrentPlayer;

    /// <summary>
    /// Combo multiplier: starts at 1, rises by 1 on each ContinueHit and drops back to 1 on
    /// MissHit.
    /// </summary>
    public int IncrementScore;

    public GameObject shield;
    public GameObject stars;

    private float shieldInterval;
    private float lastShieldTime;

    private float BombInterval;
    private float lastBombTime;
    public GameObject bombObj;

    public GUIStyle resumeStyle;
    public GUIStyle quitStyle;
    public GUIStyle leftblueStyle;
    public GUIStyle rightblueStyle;
    public GUIStyle leftblackStyle;
    public GUIStyle rightblackStyle;

    public int level;
    public int timelimit;
    public float endTime;
    public bool gameStart;

    private int timeLeft;
    /// <summary>
    /// fScore climbs 0.1 per OnGUI call toward the stored Score, and iScore is its floor, so the
    /// shown score counts up gradually.
    /// </summary>
    private float fScore;
    private int iScore;

    public bool ispause;
    public float pauseTime;

    /// <summary>
    /// Seconds left as a float; timeLeft is its floor and is what the HUD and the time-up check
    /// use.
    /// </summary>
    public float timer;

    /// <summary>
    /// Once set, release input and shield or bomb spawns stop while a round-ending coroutine runs.
    /// </summary>
    private bool istimeup;
    private bool isShield;
    private bool isBomb;
    private bool isBonus;

    public Transform timeupPos;
    public GameObject TimeupObj;

    public AudioClip timeAudio;

    private int buttonHeight ;
    private int buttonWidth;

    public AudioClip starSound;

    public void  Start ()
    {
        IncrementScore = 1;
        // Starts the displayed score at the saved Score so it does not count up from zero at every
        // load.
        fScore = PlayerPrefs.GetInt("Score", 0);
        iScore = Mathf.FloorToInt(fScore);

        BootlePattern = new int[maxBottle];
        BootleHits = new bool[maxBottle];
        for (int i = 0; i < maxBottle; i++)
        {
            BootlePattern[i] = Random.Range(0, Bottels.Length);
            BootleHits[i] = false;
            BottlePlane[i].GetComponent<Renderer>().material.mainTexture = Bottels[BootlePattern[i]];
            BottlePlane[i].GetComponent<BottleColider>().isBroken = false;
        }
    
        Instantiate(Player, SpwanPoint.position ,Quaternion.identity);


        PlayerPrefs.SetInt("IncrementScore", 1);

        if (PlayerPrefs.GetInt("isShield", 0) == 0)
            isShield = false;
        else
        {
            isShield = true;
            // Random.Range with ints returns 5..9 and the division is integer, e.g. Level 3 with a
            // roll of 6 gives (60 - 9) / 2 = 25 seconds to the first shield.
            shieldInterval = (60 - (PlayerPrefs.GetInt("Level", 1) + Random.Range(5, 10)))/2;
            lastShieldTime = Time.time;
            // Clearing the flag means the next load has no shield unless Startup sets it again.
            PlayerPrefs.SetInt("isShield", 0);
        }

        if (PlayerPrefs.GetInt("isBomb", 0) == 0)
            isBomb = false;
        else
        {
            isBomb = true;
            // Roll is 3..7, e.g. Level 2 with a roll of 5 gives 60 - 7 = 53 seconds to the first
            // bomb.
            BombInterval = 60 - (PlayerPrefs.GetInt("Level", 1) + Random.Range(3, 8));
            lastBombTime = Time.time;
            PlayerPrefs.SetInt("isBomb", 0);
        }

        if (PlayerPrefs.GetInt("isBonus", 0) == 0)
        {
            isBonus = false;
            timelimit = 60;
            timeLeft = timelimit;
            timer = timelimit;
        }
        else
        {
            // A bonus round lasts 30 seconds instead of 60 and turns off bomb and shield even when
            // their flags were set.
            timelimit = 30;
            timeLeft = timelimit;
            timer = timelimit;
            isBonus = true;
            isBomb = false;
            isShield = false;
            PlayerPrefs.SetInt("isBonus", 0);
        }

        // On a 720-pixel-high screen this gives buttons 60 high and (int)212.4 = 212 wide.
        buttonHeight = Screen.height/12;
        buttonWidth = (int) (buttonHeight * 3.54f);
    }

    public void  saveGameState (){
        PlayerPrefs.SetInt("Score",PlayerPrefs.GetInt("Score", 0));

    }

    public IEnumerator BombHit()
    {
        // Setting istimeup first stops input and spawns during the one-second wait before the
        // scene change.
        istimeup = true;
        yield return new WaitForSeconds(1);
        Application.LoadLevel("BombHit");   

    }

    public void OnApplicationPause()
    {
        pauseGame();
    }

    public IEnumerator timeUP()
    {
        GetComponent<AudioSource>().PlayOneShot(timeAudio);
        istimeup = true;
        saveGameState();
        Instantiate(TimeupObj, timeupPos.position, Quaternion.identity);
        yield return new WaitForSeconds(1.5f);
        Application.LoadLevel("Levels");
    
    }

    public void  pauseGame (){
        // The pause moment is stored in PlayerPrefs, and resumeGame reads it back from there
        // rather than from pauseTime.
        PlayerPrefs.SetFloat("pausetime",Time.realtimeSinceStartup);
        pauseTime = Time.realtimeSinceStartup;
        // A timeScale of 0 makes Time.deltaTime zero, which freezes the countdown, and stalls
        // scaled WaitForSeconds waits.
        Time.timeScale = 0;
        ispause = true;

    }

    public void  resumeGame (){
        // Shifts endTime by the paused span, e.g. endTime 100, paused at 40, resumed at 55 gives
        // 115.
        endTime = endTime + Time.realtimeSinceStartup - PlayerPrefs.GetFloat("pausetime");
        ispause = false;
        Time.timeScale = 1;

    }

    public void  OnGUI (){
        // Each label is drawn twice, once in black and once in blue 3 pixels lower, so the pair
        // reads as shadowed text.
        GUI.Label(new Rect(10,15,150,30),"Score : "+iScore.ToString(),leftblackStyle);
		GUI.Label(new Rect (10,18,150,30), "Score : "+iScore.ToString(),leftblueStyle);

        // The step is per OnGUI call, which can happen several times a frame, e.g. from 10 toward
        // a stored 12 takes 20 calls.
        if (fScore < PlayerPrefs.GetInt("Score", 0))
        {
            fScore = fScore + 0.1f;
            iScore = Mathf.FloorToInt(fScore);
        }

        string str;

        if(!isBonus)
            str =  "Target : " + PlayerPrefs.GetInt("Target") ;
        else
            str = "Bonus Stage";

        GUI.Label(new Rect(10,Screen.height - 35,150,30),str,leftblackStyle);
        GUI.Label(new Rect(10, Screen.height - 38 , 150, 30), str, leftblueStyle);

        GUI.Label(new Rect(Screen.width - 120, Screen.height - 35, 150, 30), "Level : " + PlayerPrefs.GetInt("Level", 1), rightblackStyle);
        GUI.Label(new Rect(Screen.width- 120, Screen.height - 38 , 150, 30), "Level : " +PlayerPrefs.GetInt("Level", 1), rightblueStyle);

        // The display clamps to 0 while timer is in [0,1); FloorToInt makes timeLeft -1 as soon as
        // timer drops below zero, and istimeup keeps the coroutine from starting twice.
        if (timeLeft < 0 && !istimeup)
        {
            istimeup = true ;
            StartCoroutine(timeUP());
        }
        else
        {
            int v = (timeLeft <= 0) ? 0 : timeLeft;
            GUI.Label(new Rect(Screen.width - 120, 20, 200, 30), "Time : " + v.ToString() , rightblackStyle);
            GUI.Label(new Rect(Screen.width - 120, 23, 200, 30), "Time : " + v.ToString(), rightblueStyle);
        }

        if (ispause)
        {
          	if(GUI.Button (new Rect(Screen.width/2-buttonWidth/2,Screen.height/2-buttonHeight,buttonWidth,buttonHeight), "", resumeStyle))
		        resumeGame();

          	if(GUI.Button (new Rect(Screen.width/2-buttonWidth/2,Screen.height/2+buttonHeight,buttonWidth,buttonHeight), "", quitStyle)){
                // Quit keeps only Level, LevelEndScore, HighScore and Target across DeleteAll, so
                // Score and the round flags are wiped; this local level hides the field.
                int level = PlayerPrefs.GetInt("Level",1);
                int levelend = PlayerPrefs.GetInt("LevelEndScore",0);
                int highscore = PlayerPrefs.GetInt("HighScore",0);
                int target = PlayerPrefs.GetInt("Target", 0);
                PlayerPrefs.DeleteAll();
                PlayerPrefs.SetInt("Level",level);
                PlayerPrefs.SetInt("LevelEndScore",levelend);
                PlayerPrefs.SetInt("HighScore",highscore);
                PlayerPrefs.SetInt("Target", target);
                Application.Quit();
            }

		}
    }

    public void  CreateShield (){
        
        // The int Random.Range excludes its upper bound, so this picks slot 0 to maxBottle - 1.
        int bo = Random.Range(0 ,maxBottle);

        Vector3 pos = BottlePlane[bo].transform.position;
        Instantiate(shield ,pos, Quaternion.Euler(0,180,180));

    }

    public void  CreateBomb (){

        int bo = Random.Range(0 ,maxBottle);

        Vector3 pos = BottlePlane[bo].transform.position;
        // The bomb is placed 1 unit below the chosen bottle and 0.5 units lower on z.
        pos.y = pos.y - 1;
        pos.z = pos.z - 0.5f ;
        Instantiate(bombObj ,pos, Quaternion.Euler(90,180,0));

    }

    public IEnumerator  GotHit ( int pos  ){
        BootleHits[pos] = true;

        // Switches the slot to its broken texture and puts the matching animation material on
        // BrokeAnimation before copying it, so the spawned effect uses that bottle's variant.
        BottlePlane[pos].GetComponent<Renderer>().material.mainTexture = BrokenBottels[BootlePattern[pos]];
        BrokeAnimation.GetComponent<Renderer>().material = BrokenBottelsAnimation[BootlePattern[pos]];

        HitCount += 1;

        Instantiate(BrokeAnimation,BottlePlane[pos].transform.position, Quaternion.identity);

        // In a bonus round the bottle comes back after 0.5 seconds. Resetting isBroken lets the
        // slot be hit again, and the refill and shield checks in Update are skipped.
        if (isBonus) {
        	yield return new WaitForSeconds(0.5f);
			BootlePattern[pos] = Random.Range(0 ,Bottels.Length);
	        BootleHits[pos] = false;
	        BottlePlane[pos].GetComponent<Renderer>().material.mainTexture = Bottels[BootlePattern[pos]];
	        BottlePlane[pos].GetComponent<BottleColider>().isBroken = false;
		}
    }

    public void  ContinueHit (){
        // The multiplier is mirrored into PlayerPrefs, e.g. three ContinueHit calls from 1 store
        // 4.
        IncrementScore = IncrementScore + 1;
        PlayerPrefs.SetInt("IncrementScore", IncrementScore);


    }

    public void  MissHit (){
        IncrementScore = 1;
        PlayerPrefs.SetInt("IncrementScore", IncrementScore);
    }

    public void  Update (){

        // GetKey is true every frame the key is held, so the stored pause moment keeps moving to
        // the latest held frame.
        if(Input.GetKey(KeyCode.Escape))
            pauseGame();

        // For example, 60 minus 0.5 seconds of deltaTime leaves 59.5, which floors to 59.
        if(gameStart && !ispause){
            timer = timer - Time.deltaTime;
            timeLeft = Mathf.FloorToInt(timer);
        }

        if(Input.GetButtonDown("Fire1")){

            Ray rayc = Camera.main.ScreenPointToRay(Input.mousePosition);
            if(Physics.Raycast(rayc ,out hit ,Mathf.Infinity)){
                    // Matches by the instance name, which Instantiate forms by appending
                    // "(Clone)". touchStart is recorded even when nothing is grabbed.
                    if(hit.collider.gameObject.name == "Player(Clone)")
                    {
                        CurrentPlayer = hit.collider.gameObject;
                        touched = true;

                    }
            }

            touchStart = Input.mousePosition;
        }

        if(Input.GetButtonUp("Fire1") && !istimeup ){
            touchEnd = Input.mousePosition;
            DoInput();
        }

        // HitCount is reset before the coroutine starts so the refill is not restarted each frame
        // during its one-second wait.
        if (HitCount == maxBottle && !isBonus) {
            HitCount = 0;
            StartCoroutine(AllNewBottle());
        }

        // This runs every frame while HitCount stays at 5 and destroys any shield it finds by
        // name.
        if (HitCount == 5 && !isBonus ) {
        	GameObject g  =  GameObject.Find("Shield(Clone)");
        	if (g!=null)
				Destroy(g);
        }

        // The first spawn waits for the interval computed in Start and later ones wait 15–29
        // seconds. Time.time does not advance while timeScale is 0.
        if (isShield && (Time.time - lastShieldTime > shieldInterval) && !istimeup ) {
            shieldInterval = Random.Range(15 , 30);
            CreateShield();
            lastShieldTime = Time.time;
        }

        if (isBomb && (Time.time - lastBombTime > BombInterval) && !istimeup) {
            BombInterval = Random.Range(15 , 30);
            CreateBomb();
            lastBombTime = Time.time;
        }
    }

    public IEnumerator  AllNewBottle (){
        // Indexes slot 2 directly, so at least three planes are needed. After the stars and sound
        // it waits a second, then re-rolls every slot as Start does.
        Instantiate(stars , BottlePlane[2].transform.position , Quaternion.identity);
        GetComponent<AudioSource>().PlayOneShot(starSound);
        yield return new WaitForSeconds(1);


        
        for (int i = 0; i < maxBottle; i++)
        {

            BootlePattern[i] = Random.Range(0, Bottels.Length);
            BootleHits[i] = false;
            BottlePlane[i].GetComponent<Renderer>().material.mainTexture = Bottels[BootlePattern[i]];
            BottlePlane[i].GetComponent<BottleColider>().isBroken = false;
        }
    }

    public void  DoInput (){
        if(touched){
            touched = false;
            Vector3 touchStartPos = new Vector3();
            Vector3 touchEndPos = new Vector3();

            // Screen points are set just inside the near clip distance so ScreenToWorldPoint lands
            // close to the camera; only their x difference survives below.
            touchStart.z = Camera.main.nearClipPlane - 0.1f;
            touchEnd.z = Camera.main.nearClipPlane - 0.08f;

            touchStartPos = Camera.main.ScreenToWorldPoint(touchStart);
            touchEndPos = Camera.main.ScreenToWorldPoint(touchEnd);
            Vector3 direction = touchEndPos - touchStartPos;
            direction.y = 0;
            // Force is (dx*50, 0, 10), e.g. a world drag of 0.1 on x gives an impulse of (5, 0,
            // 10), plus a fixed spin about x.
            direction.z = 0.2f;
            CurrentPlayer.GetComponent<Rigidbody>().AddForce(direction*50,ForceMode.Impulse);
            CurrentPlayer.GetComponent<Rigidbody>().AddTorque(10000 ,0 ,0);

            // Only sets a flag; the next projectile appears in LateUpdate, at most one per frame.
            CreatePlayer();
            
        }

        // The first release starts the countdown even when no projectile was grabbed.
        if (!gameStart) {
            gameStart = true ;
            endTime = Time.realtimeSinceStartup + timelimit;

        }
    }

    public void  CreatePlayer (){
        ForceAdded = true;
    }

    public void  LateUpdate (){
        if(ForceAdded){
            ForceAdded = false;
            Instantiate(Player, SpwanPoint.position ,Quaternion.identity);
        }
    }
    public void Main()
    {
    }
}
