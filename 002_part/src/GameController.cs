/*
 * Runs the main menu scene: it seeds player progress in PlayerPrefs, shows level, XP, energy,
 * gold, cash and score in a header, and switches menu and task panels through their CanvasGroups.
 * Start seeds defaults and loads the XP table entry for the current level from the PlayerLevels
 * XML resource. It then refreshes every header value by calling setHeaderUI with a zero delta.
 * setHeaderUI is where a stored value changes and its label is redrawn, and the public Update, buy
 * and energy methods route through it. Cash and gold gains are animated in Update and committed
 * only when the counter reaches its target, while menu switches fade through two tracked
 * CanvasGroups.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.IO;
using System.Xml;

public class GameController : MonoBehaviour
{

    public Text callback;
    public GameObject popup; 
    public GameObject FreeCash;

    [Space(10)]
	[Header("\tUI Level & XP ")]
    public Text lvlTxt;
	public int currentLvl;	
    public Text xpText;
    public int currentXp;
	public int nextTargetXp;
	public Image xpBar;

    [Space(10)]
	[Header("\tUI Energy ")]
    public int currentEnergy;
    public int TotalEnergy;
    public Image energyBar;

    [Space(10)]
	[Header("\tUI Assets ")]
    public Text goldTxt;
    public Text cashTxt;
    public Text scoreTxt;

    [Space(10)]
	[Header("\tUI Menues ")]
	public GameObject GameUp;
    public GameObject GameOver;
    public GameObject[] Tasks;
    public GameObject[] Menues;

    /// <summary>
    /// Filled by readingXmlData from the entry for the current level; setHeaderUI treats xpNeeded
    /// as the XP required to level up.
    /// </summary>
    public int xpNeeded;
    public int levelNo;   
	 
	public string CurrentMenuName = string.Empty;

	private float timerCash;
	private float timerGold;

    public ParticleSystem CashEffect;
    public ParticleSystem GoldEffect;
    private CanvasGroup currentAlphaObj;
    private CanvasGroup preAlphaObj;
    private float nextTargetAlpha;
    private float preTargetAlpha;
    /// <summary>
    /// For each animated counter, current is the number on screen, target is where the animation
    /// stops, and value is the pending amount added to PlayerPrefs when it stops.
    /// </summary>
    private int cashTarget;
    private int cashCurrent;
    private int cashValue;
    private int goldTarget;
    private int goldCurrent;
    private int goldValue;
    private int xpTarget;
    private int xpCurrent;
    private int xpValue;
    private int lvlTarget;
    private int lvlCurrent;
    private int lvlValue;
    private bool isCounter;
    private bool isCashUpdated;
    private bool isGoldUpdated;
    private bool isXpUpdated;
    private bool isLevelUpdated;

    /// <summary>
    /// Loads only when the file exists; if it is missing, xpNeeded and levelNo keep their values.
    /// The ".xml" extension is appended here, so callers pass the name without it.
    /// </summary>
    void checkFileExists(String file)
    {
        if( System.IO.File.Exists (getPath(file) + ".xml"))
        {
            string xmlData = System.IO.File.ReadAllText (getPath (file) + ".xml");
            readingXmlData(xmlData);
        }
    }
    
    /// <summary>
    /// Gets the file path.
    /// </summary>
    /// <returns>The file path.</returns>
    /// <param name="name">Name.</param>
    string getPath (string name)
    {
        // Joins the strings directly with no separator, so any path separator has to be part of
        // name.
        return Application.persistentDataPath + name;
    }

    /// <summary>
    /// Reads the XML data.
    /// </summary>
    /// <param name="file">File.</param>
    private void readingXmlData(String file)
    {
        XmlDocument xmlDoc = new XmlDocument(); // xmlDoc is the new xml document.
        // A null resolver stops the parser from fetching external resources, such as a DTD
        // referenced by the document.
        xmlDoc.XmlResolver = null;
        xmlDoc.LoadXml (file);
        // Entries are looked up under the last child of the document's last top-level node, so the
        // level table has to be the final element at both levels.
        XmlNode helperNode =  xmlDoc.LastChild.LastChild;
        int realCount = helperNode.ChildNodes.Count; // count the number of real nodes
        for(int i = 0; i < realCount; i++)
        { 
            XmlNode childNode = helperNode.ChildNodes.Item(i); //Item with real nodes
            // Matches the element named after the stored level, e.g. level 3 looks for xp_3. If
            // nothing matches, the fields keep their previous values; int.Parse throws on
            // non-numeric text.
            if (childNode.Name.Equals("xp_"+PlayerPrefs.GetInt("curr_lvl")))
            {                
                for(int j = 0; j < childNode.ChildNodes.Count;j++)
                {
                    XmlNode cNode = childNode.ChildNodes.Item(j);
                    if (cNode.Name == "xp_need") {
                        xpNeeded = int.Parse(cNode.InnerText);
                    }else if(cNode.Name == "player_level"){
                        levelNo = int.Parse(cNode.InnerText);
                    }
                }
            }
        }        
    }


    /// <summary> ///
    /// Mainpath on mac
    /// </summary>
    /// <returns>The iphone documents path.</returns>
    string GetiPhoneDocumentsPath () {  
        // Your game has read+write access to /var/mobile/Applications/XXX/Documents    
        // Application.dataPath returns                                                 
        // /var/mobile/Applications/XXX/myappname.app/Data                              
        // Strip "/Data" from path
        string path = Application.dataPath.Substring(0, Application.dataPath.Length - 5);
        // Strip application name
        path = path.Substring(0, path.LastIndexOf('/'));
        // For /var/mobile/Applications/XXX/myappname.app/Data this yields
        // /var/mobile/Applications/XXX/Documents.
        return path + "/Documents";
    }

    public void freeCashButton()
   {
        GameObject cash = (GameObject)Instantiate(FreeCash);
        // Passing false keeps the prefab's local layout instead of its world position, so it is
        // placed relative to this object.
        cash.GetComponent<RectTransform>().SetParent(transform,false);
        cash.name = "FreeCash";
    }

    /// <summary>
    /// Sets the default game prefs.
    /// </summary>
    void setDefaultGamePrefs()
    {        
        // Writes starting values only for missing keys, so a returning player's saved totals are
        // left as they are.
        if (!PlayerPrefs.HasKey("hunt"))
        {
            PlayerPrefs.SetInt("hunt",0);
        }
        if (!PlayerPrefs.HasKey("total_gold"))
        {
            PlayerPrefs.SetInt("total_gold",100);
        }
        if (!PlayerPrefs.HasKey("total_cash"))
        {
            PlayerPrefs.SetInt("total_cash",1500);
        }
        if (!PlayerPrefs.HasKey("total_energy"))
        {
            PlayerPrefs.SetInt("total_energy",10);
        }
        if (!PlayerPrefs.HasKey("curr_energy"))
        {
            PlayerPrefs.SetInt("curr_energy",10);
        }
        if (!PlayerPrefs.HasKey("curr_xp"))
        {
            PlayerPrefs.SetInt("curr_xp",0);
        }
        if (!PlayerPrefs.HasKey("curr_lvl"))
        {
            PlayerPrefs.SetInt("curr_lvl",1);
        }
    }

    /// <summary>
    /// Sets the header user interface.
    /// </summary>
    /// <param name="type">Type.</param>
    /// <param name="value">Value.</param>
    void setHeaderUI(string type, int value)
    {
        // Each type is checked on its own, and an unrecognised type changes nothing. Most branches
        // add value to the stored number and redraw from storage, so passing 0 only refreshes the
        // label; the energy branch subtracts instead.
        if (type == "lvl") {
            PlayerPrefs.SetInt ("curr_lvl", PlayerPrefs.GetInt ("curr_lvl") + value);
            currentLvl = PlayerPrefs.GetInt ("curr_lvl");
            lvlTxt.text = currentLvl.ToString();
        } 
        if (type == "xp") {           
            PlayerPrefs.SetInt ("curr_xp", PlayerPrefs.GetInt ("curr_xp") + value);            
            currentXp = PlayerPrefs.GetInt ("curr_xp");
            nextTargetXp = xpNeeded;
            xpText.text = currentXp.ToString() + "/" + nextTargetXp.ToString();
            // The fill is the fraction of the level reached, e.g. 40 of 100 XP gives 0.4.
            xpBar.fillAmount = currentXp*1.0f / nextTargetXp;
            if (currentXp >= nextTargetXp) {
                // Surplus XP carries over: 120 against a need of 100 stores 20.
                int balanceXp = (currentXp-nextTargetXp);
                PlayerPrefs.SetInt ("curr_xp", balanceXp);
                currentXp = PlayerPrefs.GetInt ("curr_xp");
                // This nested call runs while xpNeeded still holds the old level's requirement, so
                // a carried balance still at or above it triggers another level-up before this
                // call goes on.
                setHeaderUI ("xp", 0);
                setHeaderUI ("lvl", 1);
                // Reloading after the level increment picks up the next level's xp_need for the
                // bar and label.
                TextAsset file = Resources.Load("CustomData/PlayerLevels") as TextAsset;
                readingXmlData(file.text);
                nextTargetXp = xpNeeded;
                xpText.text = currentXp.ToString() + "/" + nextTargetXp.ToString();
                xpBar.fillAmount = currentXp*1.0f / nextTargetXp;
            }
        }
        if (type == "gold") {
            PlayerPrefs.SetInt ("total_gold", PlayerPrefs.GetInt ("total_gold") + value);
            goldTxt.text = PlayerPrefs.GetInt ("total_gold").ToString();
        }
        if (type == "cash") {
            PlayerPrefs.SetInt ("total_cash", PlayerPrefs.GetInt ("total_cash") + value);
            cashTxt.text = PlayerPrefs.GetInt ("total_cash").ToString();
        }
        if (type == "energy") {
            // The energy branch subtracts value, so callers pass the amount spent.
            PlayerPrefs.SetInt ("curr_energy", PlayerPrefs.GetInt ("curr_energy") - value);
            currentEnergy = PlayerPrefs.GetInt ("curr_energy");
            TotalEnergy = PlayerPrefs.GetInt ("total_energy");
            // Dropping below zero refills energy to 10, and the nested zero-delta call redraws
            // with the refilled value.
            if (currentEnergy < 0) {
                PlayerPrefs.SetInt("curr_energy",10);
                currentEnergy = PlayerPrefs.GetInt ("curr_energy");
                setHeaderUI ("energy", 0);
            }
            // e.g. 7 of 10 energy fills 0.7 of the bar.
            energyBar.fillAmount = currentEnergy*1.0f / TotalEnergy;
        }
        if (type == "score") {
            PlayerPrefs.SetInt ("player_score", PlayerPrefs.GetInt ("player_score") + value);
            scoreTxt.text = PlayerPrefs.GetInt ("player_score").ToString();
        }
    }
    
    void Start()
    {       
        // Creating the instance seeds the kill, contract and daily-mission keys.
        GameConstants G = new GameConstants ();
        
        setDefaultGamePrefs();

        // Must come before setHeaderUI("xp", 0) below, which divides by xpNeeded.
        TextAsset file = Resources.Load("CustomData/PlayerLevels") as TextAsset;
        readingXmlData(file.text);

        // Passes a name that no panel is expected to carry, so all task panels start hidden.
        OpenTask(string.Empty);
        OpenMenu("MainMenu");
        
        setHeaderUI("cash", 0);
        setHeaderUI("gold", 0);
        setHeaderUI("xp", 0);
        setHeaderUI("energy", 0);
        setHeaderUI("lvl", 0);
        setHeaderUI("score", 0);

        // GameStatus decides whether the scene opens on mission selection with the GameUp or
        // GameOver prefab on top; any other value leaves the main menu showing.
        if (PlayerPrefs.GetString ("GameStatus").Equals ("GameUp")) {
			OpenMenu("MissionSelection");
            GameObject gameUp = Instantiate (GameUp);
            gameUp.name = "GameUp Menu";
            gameUp.transform.SetParent (this.gameObject.transform, false);
        } else if (PlayerPrefs.GetString ("GameStatus").Equals ("GameOver")) {          
			OpenMenu("MissionSelection");
            GameObject gameOver = Instantiate (GameOver);
            gameOver.name = "GameUp Menu";
            gameOver.transform.SetParent (this.gameObject.transform, false);
        }
        QualitySettings.vSyncCount = 0;  // VSync must be disabled

    }    

    void OnEnable()
    {
        // The particles are stopped here so they play only while a cash or gold counter is
        // animating.
        CashEffect.Stop ();
        GoldEffect.Stop ();
    }
    
    void Update()
    {
        if (Input.GetKeyUp (KeyCode.Escape)) {
            // Back navigation is ignored while a Loading component exists in the scene.
            if(!FindObjectOfType<Loading>())
            {
                Back();
            }
        }

        if (isCounter) {
            timerCash += Time.deltaTime;
            timerGold += Time.deltaTime;

            if (isCashUpdated) {
                // The tiny threshold lets the counter step almost every frame, adding 10 each
                // time: a gain of 250 from 1500 reaches 1750 in about 25 frames.
                if (timerCash >= 0.0001f) {
                    timerCash = 0f;
                    cashCurrent += 10;
                    cashTxt.color = Color.cyan;
                    cashTxt.text = cashCurrent.ToString();
                }
                // Steps of 10 can pass the target, e.g. a gain of 255 shows 1760, but committing
                // through setHeaderUI rewrites the label with the real stored total.
                if (cashCurrent >= cashTarget) {
                    isCashUpdated = false;
                    setHeaderUI ("cash", cashValue);
                    cashTxt.color = Color.white;
                    cashTarget = 0;
                    cashValue = 0;
                    CashEffect.Stop();
                }
            }
            
            if (isGoldUpdated) {
                // Gold counts up by one every 0.1 seconds, so a gain of 20 takes about two seconds
                // before it is stored.
                if (timerGold >= 0.1f) {
                    timerGold = 0f;
                    goldCurrent ++;
                    goldTxt.color = Color.cyan;
                    goldTxt.text = goldCurrent.ToString ();
                }
                if (goldCurrent >= goldTarget) {
                    isGoldUpdated = false;
                    setHeaderUI ("gold", goldValue);
                    goldTxt.color = Color.white;
                    goldTarget = 0;
                    goldValue = 0;
                    GoldEffect.Stop ();
                }
            }
        }

        // Fades at 10 alpha units per second, so a full fade takes about a tenth of a second.
        if (currentAlphaObj && currentAlphaObj.alpha != nextTargetAlpha) {
            currentAlphaObj.alpha = Mathf.MoveTowards (currentAlphaObj.alpha, nextTargetAlpha, Time.deltaTime * 10); // for selected tab
        }
        if (preAlphaObj && preAlphaObj.alpha != preTargetAlpha) {
            preAlphaObj.alpha = Mathf.MoveTowards (preAlphaObj.alpha, preTargetAlpha, Time.deltaTime * 10); // for selected tab
        }

    }
    
    /// <summary>
    /// Opens the task.
    /// </summary>
    /// <param name="name">Name.</param>
    public void OpenTask(string name)
    {   
        // Switches at once without fading: the panel whose name matches is shown and made
        // clickable, and every other one is hidden and made non-interactive.
        foreach (GameObject g in Tasks) {
            if (g.name == name) {
                CanvasGroup c = g.GetComponent<CanvasGroup> ();
                c.alpha = 1f;
                c.interactable = true;
                c.blocksRaycasts = true;
            } else {
                CanvasGroup c = g.GetComponent<CanvasGroup> ();
                c.alpha = 0f;
                c.interactable = false;
                c.blocksRaycasts = false;
            }
        }
    }

    /// <summary>
    /// Opens the main menu.
    /// </summary>
    /// <param name="name">Name.</param>
    public void OpenMenu(string name){
        // The matching menu fades in through Update, but it becomes interactive at once. Other
        // menus fade out only if they are fully opaque, and preAlphaObj holds a single group, so
        // the last such menu in the array is the one Update fades.
        for (int i = 0; i < Menues.Length; i++) {
            if (Menues [i].name == name) {
                CanvasGroup c = Menues [i].GetComponent<CanvasGroup> ();
                currentAlphaObj = c;
                nextTargetAlpha = 1f;                
                c.interactable = true;
                c.blocksRaycasts = true;
            } else {
                if (Menues [i].GetComponent<CanvasGroup> ().alpha == 1f) {
                    CanvasGroup c = Menues [i].GetComponent<CanvasGroup> ();
                    preAlphaObj = c;
                    preTargetAlpha = 0f;
                    c.interactable = false;
                    c.blocksRaycasts = false;
                }
            }
        }
    }

    /// <summary>
    /// Acts on the first fully opaque menu in array order, so Back does nothing while no menu has
    /// alpha exactly 1. From MainMenu it opens the exit popup unless one named Exit already exists
    /// or loading is under way. From MissionSelection it goes to GunStore, and the other listed
    /// menus return to MainMenu.
    /// </summary>
    public void Back(){
		foreach (GameObject x in Menues) {
			if (x.GetComponent<CanvasGroup>().alpha == 1f) {
				if (x.name == "MainMenu") {
                    if(!GameObject.Find("Exit") && !FindObjectOfType<Loading>())
                    {
                        GameObject exit = (GameObject)Instantiate(popup);
                        exit.GetComponent<RectTransform>().SetParent(transform,false);
                        exit.name = "Exit";
                    }
					break;
				}
				if (x.name == "MissionSelection") {
					OpenMenu("GunStore");
					break;
				}
				if (x.name == "Tasks") {
					OpenMenu("MainMenu");
					break;
				}
				if (x.name == "GunStore") {
					OpenMenu("MainMenu");
					break;
				}
				if (x.name == "MoreGames") {
					OpenMenu("MainMenu");
					break;
				}
				if (x.name == "GameStore") {
					OpenMenu("MainMenu");
					break;
				}
				if (x.name == "Settings") {
					OpenMenu("MainMenu");
					break;
				}
			}
		}
    }

    /// <summary>
    /// Updates the cash.
    /// </summary>
    /// <param name="inc">Inc.</param>
    public void UpdateCash(int inc)
    {
        // The stored total is not changed here; Update commits cashValue once the counter reaches
        // cashTarget.
        isCounter = true;
        cashCurrent = PlayerPrefs.GetInt ("total_cash");
        // Calls made during an animation add up: from 1500, UpdateCash(200) then UpdateCash(300)
        // restart the count at 1500 with a target of 2000, and 500 is committed.
        cashTarget = (PlayerPrefs.GetInt ("total_cash")) + cashValue + inc;
        isCashUpdated = true;
        cashValue += inc;
        CashEffect.Play ();
    }

    /// <summary>
    /// Updates the gold.
    /// </summary>
    /// <param name="inc">Inc.</param>
    public void UpdateGold(int inc)
    {
        isCounter = true;
        goldCurrent = PlayerPrefs.GetInt ("total_gold");
        // Adds up like UpdateCash: pending goldValue is part of the target and is committed by
        // Update.
        goldTarget = (PlayerPrefs.GetInt ("total_gold")) + goldValue + inc;
        goldValue += inc;
        isGoldUpdated = true;
        GoldEffect.Play ();
    }

    /// <summary>
    /// Updates the energy.
    /// </summary>
    /// <param name="inc">Inc.</param>
    public void UpdateEnergy(int inc)
    {
        // The amount is subtracted from current energy, as in setHeaderUI's energy branch.
        setHeaderUI("energy", inc);
    }

    public void PurchaseEnergy(){
        // Buys one energy for 100 cash, and only when energy is below 10 and cash covers the cost.
        if (PlayerPrefs.GetInt ("curr_energy")<10) {
                print("Energy : "+PlayerPrefs.GetInt ("curr_energy"));
            if (PlayerPrefs.GetInt ("total_cash")>= 100) {
                buyFromCash(100);
                EnergyAdd(1);
            }
        }
    }

    public void EnergyAdd(int inc)
    {
        // Adds exactly one whatever inc is, then redraws the bar with a zero delta.
        PlayerPrefs.SetInt ("curr_energy", PlayerPrefs.GetInt ("curr_energy") + 1);
        setHeaderUI ("energy", 0);
    }

    /// <summary>
    /// Updates the x.
    /// </summary>
    /// <param name="inc">Inc.</param>
    public void UpdateXP(int inc)
    {
        setHeaderUI("xp", inc);
    }

    /// <summary>
    /// Updates the level.
    /// </summary>
    /// <param name="inc">Inc.</param>
    public void UpdateLevel(int inc)
    {
        // The message shows inc as given, not the resulting level.
        callback.text = "Level "+inc+" Up";
        setHeaderUI("lvl", inc);
    }

    /// <summary>
    /// Updates the score.
    /// </summary>
    /// <param name="inc">Inc.</param>
    public void UpdateScore(int inc)
    {
        setHeaderUI("score", inc);
    }

    public bool buyFromCash(int cost)
    {
        // Checks and deducts against the stored total only, so cash still pending in an animated
        // counter does not count. On failure nothing changes and false is returned.
        if (cost <= PlayerPrefs.GetInt("total_cash")) {
            PlayerPrefs.SetInt ("total_cash", PlayerPrefs.GetInt ("total_cash") - cost);
            setHeaderUI("cash", 0);
            return true;
        } else {
            return false;
        }
    }

    public bool buyFromGold(int cost)
    {
        // Follows the same rule as buyFromCash, for gold; the zero-delta call redraws the label.
        if (cost <= PlayerPrefs.GetInt("total_gold")) {
            PlayerPrefs.SetInt ("total_gold", PlayerPrefs.GetInt ("total_gold") - cost);
            setHeaderUI("gold", 0);
            return true;
        } else {
            return false;
        }
    }
}
