/*
 * Parses two level tables from bundled XML into GameSeries[0] (rifle) and GameSeries[1] (shotgun),
 * then fills the shown series' panel with the objective, rewards, weather icon and required gun
 * for the level stored in PlayerPrefs. Awake seeds both level counters to 1, and Start parses both
 * tables, defaults CurrentSeries to rifle and draws that series. The Draw methods record the shown
 * series in seriesName. PlayGame uses seriesName to copy that level's rewards into PlayerPrefs
 * before it spawns a loading object for the gameplay scene. Parsing must come before drawing and
 * before PlayGame, since both index the arrays it builds.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.IO;
using System.Xml;
using System.Text;
using Firebase.Analytics;

public class PlayModes : MonoBehaviour
{


    /// <summary>
    /// Count of levels from the most recent parse. Start parses the shotgun table last, so it ends
    /// up holding the shotgun level count.
    /// </summary>
    private int size;
   
    public AudioClip click;
    /// <summary>
    /// Needs at least two entries, because the parsers and Draw methods address slots 0 and 1
    /// directly.
    /// </summary>
    public series[] GameSeries;
    public Button PlayGameBtn;

    public Sprite sunnyIcon, cloudyIcon;
    public Button SniperSeriesBtn, AssaultSeriesBtn;
    public GunStore GS;
    public GameController GC;
    public GameObject LoadingObj;
    /// <summary>
    /// Name of the required gun sprite. It is set only when the drawn series' gun is not yet
    /// equipped.
    /// </summary>
    string gunName;
    /// <summary>
    /// Series currently shown, "rifle" or "shotgun". PlayGame writes it back to CurrentSeries and
    /// uses it to pick which table supplies the rewards.
    /// </summary>
    string seriesName;
    [Serializable]
    public class series
    {
        public enum type
        {
            Rifle, Shot_Gun
        }
        public type Series_type;

        //Panel Elements
        public Text panel_title_series;
        public Text panel_currentLevelText;
        public Text panel_currentObjText;
        public Text panel_currentCashRewardText;
        public Text panel_currentGoldRewardText;
        public Text panel_currentGunText;

        public Image weatherIcon;
        public Image panel_currentGun;
        public Sprite[] myGuns;
        public Sprite equip;
        public Sprite equiped;
        public Button equipBtn;

        public string weatherName;
        public int[] xp;

        [Space(10)]
        [Header("\tMain Button")]
        public Text currentLevel_info;
        public Sprite[] normalBtn;
        public Sprite[] pressedBtn;
        public Button mainButton;

        [Space(10)]
        [Header("\tXML data")]
        public int[] level_number;
        public string[] level_objectives;
        public int[] level_reward_cash;
        public int[] level_reward_gold;
        public string[] level_gun_type;

    }
    /// <summary>
    /// Plays the click only when the Sounds preference is exactly the string "True"; any other
    /// value, "true" included, stays silent.
    /// </summary>
    public void SoundsPlay()
    {
        if (PlayerPrefs.GetString("Sounds").Equals("True"))
        {
            GetComponent<AudioSource>().PlayOneShot(click);
        }
    }
    /// <summary>
    /// Seeds both level counters to 1 on first run, so the level - 1 indexing in the Draw methods
    /// and PlayGame starts at slot 0.
    /// </summary>
    void Awake()
    {
        if (!PlayerPrefs.HasKey("CurrentRifleLevel"))
        {
            PlayerPrefs.SetInt("CurrentRifleLevel", 1);
        }
        if (!PlayerPrefs.HasKey("CurrentShotgunLevel"))
        {
            PlayerPrefs.SetInt("CurrentShotgunLevel", 1);
        }
    }

    public void Start()
    {
        // Each lookup needs a matching object in the scene, or the GetComponent call fails on
        // null.
        GS = FindObjectOfType<GunStore>().GetComponent<GunStore>();
        GC = FindObjectOfType<GameController>().GetComponent<GameController>();
        // The bundled rifle table is parsed into GameSeries[0] before anything is drawn.
        TextAsset txt = Resources.Load("CustomData/RifleSeries") as TextAsset;

        readingDataRifle(txt.text);

        TextAsset txt2 = Resources.Load("CustomData/ShotgunSeries") as TextAsset;

        readingDataShotgun(txt2.text);

        // Awake has already run, so these checks find the keys set and change nothing.
        if (!PlayerPrefs.HasKey("CurrentRifleLevel"))
        {
            PlayerPrefs.SetInt("CurrentRifleLevel", 1);
        }
        if (!PlayerPrefs.HasKey("CurrentShotgunLevel"))
        {
            PlayerPrefs.SetInt("CurrentShotgunLevel", 1);
        }

        print("Main Rifle " + PlayerPrefs.GetInt("CurrentRifleLevel"));
        print("Main Shotgun " + PlayerPrefs.GetInt("CurrentShotgunLevel"));
        print("Main " + PlayerPrefs.GetString("CurrentSeries"));
        print("shotgun  " + PlayerPrefs.GetString("current_shotgun"));
        print("rifle  " + PlayerPrefs.GetString("current_rifle"));

        // With no saved series, the rifle panel is shown first.
        if (!PlayerPrefs.HasKey("CurrentSeries"))
        {
            PlayerPrefs.SetString("CurrentSeries", "rifle");
        }

        seriesName = PlayerPrefs.GetString("CurrentSeries");

        // Load reads CurrentSeries again rather than seriesName; the two match at this point.
        Load();
        
    }

    /// <summary>
    /// Replaces the rifle table with one from persistent storage when that file exists and
    /// otherwise keeps the bundled data. For example, "/levels" reads persistentDataPath +
    /// "/levels.xml".
    /// </summary>
    private void checkFileExists_rifle(string file)
    {
        if (File.Exists(getPath(file) + ".xml"))
        {
            string contents = File.ReadAllText(getPath(file) + ".xml");
            readingDataRifle(contents);
        }
    }
    private void checkFileExists_shotgun(string file)
    {
        if (File.Exists(getPath(file) + ".xml"))
        {
            string contents = File.ReadAllText(getPath(file) + ".xml");
            readingDataShotgun(contents);
        }
    }

    /// <summary>
    /// Joins the two strings with no separator, so the name must start with one: "/levels" gives
    /// persistentDataPath followed by /levels.
    /// </summary>
    string getPath(string name)
    {
        return Application.persistentDataPath + name;
    }
    /// <summary>
    /// Example: "/x/Apps/ID/game.app/Data" becomes "/x/Apps/ID/game.app", then "/x/Apps/ID", then
    /// "/x/Apps/ID/Documents". A dataPath shorter than five characters makes Substring throw.
    /// </summary>
    private string GetiPhoneDocumentsPath()
    {
        // Your game has read+write access to /var/mobile/Applications/XXXXXXXXXXXXXX/Documents
        // Application.dataPath returns
        // "/var/mobile/Applications/XXXXXXXXXXXXXXXXXXXXX/myappname.app/Data"
        // Strip "/Data" from path
        string path = Application.dataPath.Substring(0, Application.dataPath.Length - 5);
        // Strip application name
        path = path.Substring(0, path.LastIndexOf('/'));
        return path + "/Documents";
    }
    /// <summary>
    /// Redraws the panel for the series in CurrentSeries. Any value other than "rifle" or "shotgun"
    /// leaves both the panel and seriesName untouched.
    /// </summary>
    public void Load()
    {
        // Set up the values before you start drawing
        if (PlayerPrefs.GetString("CurrentSeries").Equals("rifle"))
        {
            DrawingUI_rifle();
        }
        else if (PlayerPrefs.GetString("CurrentSeries").Equals("shotgun"))
        {
            DrawingUI_shotgun();
        }
    }

    // Reads the rifle series level data from the xml
    void readingDataRifle(string file)
    {
        XmlDocument xmldoc = new XmlDocument();
        // With the resolver set to null, LoadXml does not fetch external DTDs or entities that the
        // text references.
        xmldoc.XmlResolver = null;

        xmldoc.LoadXml(file);


        // Takes the document's last node (the root element when nothing follows it) and then that
        // element's last child. Each child of this node is one level.
        XmlNode root = xmldoc.LastChild.LastChild;

        int lvl_size = root.ChildNodes.Count;
        // All six arrays are sized to the level count before filling, so a level missing an
        // element keeps 0 or null in that slot.
        size = lvl_size;
        GameSeries[0].level_number = new int[size];
        GameSeries[0].level_objectives = new string[size];
        GameSeries[0].level_reward_cash = new int[size];
        GameSeries[0].level_reward_gold = new int[size];
        GameSeries[0].level_gun_type = new string[size];
        GameSeries[0].xp = new int[size];

        for (int lvl_index = 0; lvl_index < lvl_size; lvl_index++)
        {
            XmlNode lvl_node = root.ChildNodes.Item(lvl_index);
            int lvl_children_size = lvl_node.ChildNodes.Count;
            // Children are matched by element name, so their order within a level does not matter
            // and elements with other names are skipped.
            for (int child_index = 0; child_index < lvl_children_size; child_index++)
            {
                XmlNode n = lvl_node.ChildNodes.Item(child_index);

                if (n.Name == "number")
                {
                    // int.Parse throws FormatException on text that is not an integer, which
                    // aborts the whole parse started from Start.
                    GameSeries[0].level_number[lvl_index] = int.Parse(n.InnerText);
                }
                if (n.Name == "objective")
                {
                    GameSeries[0].level_objectives[lvl_index] = n.InnerText.ToString();
                }
                if (n.Name == "reward_cash")
                {
                    GameSeries[0].level_reward_cash[lvl_index] = int.Parse(n.InnerText);
                }
                if (n.Name == "reward_gold")
                {
                    GameSeries[0].level_reward_gold[lvl_index] = int.Parse(n.InnerText);
                }
                if (n.Name == "gun")
                {
                    GameSeries[0].level_gun_type[lvl_index] = n.InnerText.ToString();
                }
                if (n.Name == "weather")
                {
                    // Weather is one value per series, so the last level that has a weather
                    // element decides it.
                    GameSeries[0].weatherName = n.InnerText.ToString();
                }
                if (n.Name == "xp")
                {
                    GameSeries[0].xp[lvl_index] = int.Parse(n.InnerText);
                }



            }

        }
    }

    /// <summary>
    /// Uses the same sound gate as SoundsPlay.
    /// </summary>
    public void BtnAction()
    {
        if (PlayerPrefs.GetString("Sounds").Equals("True"))
        {
            GetComponent<AudioSource>().PlayOneShot(click);
        }
    }

    
    public void PlayGame()
    {
        if (PlayerPrefs.GetString("Sounds").Equals("True"))
        {
            GetComponent<AudioSource>().PlayOneShot(click);
        }

        // With no energy left, only the GameController reference is refreshed: no rewards are
        // written and no scene load starts.
        if (PlayerPrefs.GetInt("curr_energy") <= 0)
        {
            GC = FindObjectOfType<GameController>().GetComponent<GameController>();

        }
        else
        {
            // Stores the shown series so the next Start draws it again.
            PlayerPrefs.SetString("CurrentSeries", seriesName);
            // Save player info
            if (seriesName.Equals("rifle"))
            {

                // Level N reads slot N - 1, so with CurrentRifleLevel 3 the rewards come from
                // index 2. The counter must lie between 1 and the level count, or the lookup
                // throws IndexOutOfRangeException.
                PlayerPrefs.SetInt("CashReward", GameSeries[0].level_reward_cash[PlayerPrefs.GetInt("CurrentRifleLevel") - 1]);
                PlayerPrefs.SetInt("GoldReward", GameSeries[0].level_reward_gold[PlayerPrefs.GetInt("CurrentRifleLevel") - 1]);
                PlayerPrefs.SetInt("XpReward", GameSeries[0].xp[PlayerPrefs.GetInt("CurrentRifleLevel") - 1]);

            }
            else if (seriesName.Equals("shotgun"))
            {

                PlayerPrefs.SetInt("CashReward", GameSeries[1].level_reward_cash[PlayerPrefs.GetInt("CurrentShotgunLevel") - 1]);
                PlayerPrefs.SetInt("GoldReward", GameSeries[1].level_reward_gold[PlayerPrefs.GetInt("CurrentShotgunLevel") - 1]);
                PlayerPrefs.SetInt("XpReward", GameSeries[1].xp[PlayerPrefs.GetInt("CurrentShotgunLevel") - 1]);

            }


            // load next level

            GameObject clone = Instantiate(LoadingObj) as GameObject;
            // The loading object is given the scene name to open.
            clone.GetComponent<Loading>().levelName("GamePlayDesert");

            // Passing false for worldPositionStays keeps the prefab's local position, rotation and
            // scale relative to the GameController's transform instead of preserving its world
            // placement.
            clone.gameObject.transform.SetParent(GC.gameObject.transform, false);



            // Adds the seconds spent in this scene since it loaded to the stored Timer total.
            PlayerPrefs.SetFloat("Timer", PlayerPrefs.GetFloat("Timer") + Time.timeSinceLevelLoad);

        }
    }
    


    /// <summary>
    /// Fills the rifle panel for CurrentRifleLevel and marks rifle as the shown series.
    /// </summary>
    public void DrawingUI_rifle()
    {
        GameSeries[0].panel_title_series.text = "Sniper Series";
        // Shows the level's number over the level count; number 3 in a 20-level table gives
        // "3/20".
        GameSeries[0].panel_currentLevelText.text = GameSeries[0].level_number[PlayerPrefs.GetInt("CurrentRifleLevel", 1) - 1].ToString() + "/" + GameSeries[0].level_number.Length.ToString();
        GameSeries[0].currentLevel_info.text = GameSeries[0].level_number[PlayerPrefs.GetInt("CurrentRifleLevel", 1) - 1].ToString() + "/" + GameSeries[0].level_number.Length.ToString();
        GameSeries[0].panel_currentObjText.text = GameSeries[0].level_objectives[PlayerPrefs.GetInt("CurrentRifleLevel", 1) - 1].ToString();
        GameSeries[0].panel_currentCashRewardText.text = GameSeries[0].level_reward_cash[PlayerPrefs.GetInt("CurrentRifleLevel", 1) - 1].ToString();
        GameSeries[0].panel_currentGoldRewardText.text = GameSeries[0].level_reward_gold[PlayerPrefs.GetInt("CurrentRifleLevel", 1) - 1].ToString();
        // Weather names other than "sunny" and "cloudy" leave the icon's current sprite in place.
        if (GameSeries[0].weatherName.Equals("sunny"))
        {
            GameSeries[0].weatherIcon.sprite = sunnyIcon;
        }
        else if(GameSeries[0].weatherName.Equals("cloudy"))
        {
            GameSeries[0].weatherIcon.sprite = cloudyIcon;
        }
        seriesName = "rifle";
        // Looks for the gun sprite whose name equals the level's gun text. With no match, the gun
        // image, gun text, equip button and Play button all keep their previous state.
        foreach (Sprite item in GameSeries[0].myGuns)
        {
            if (item.name == GameSeries[0].level_gun_type[PlayerPrefs.GetInt("CurrentRifleLevel") - 1])
            {
                GameSeries[0].panel_currentGun.sprite = item;
                GameSeries[0].panel_currentGunText.text = "Required " + GameSeries[0].level_gun_type[PlayerPrefs.GetInt("CurrentRifleLevel") - 1];
                // check if the gun is already equipped
                if (!PlayerPrefs.GetString("current_rifle").Equals("none"))
                {
                    // Any stored current_rifle other than "none" counts as equipped, so the equip
                    // button is locked and Play is enabled.
                    GameSeries[0].equipBtn.image.sprite = GameSeries[0].equiped;
                    GameSeries[0].equipBtn.interactable = false;
                    PlayGameBtn.interactable = true;
                }
                else
                {
                    GameSeries[0].equipBtn.image.sprite = GameSeries[0].equip;
                    GameSeries[0].equipBtn.interactable = true;
                    // Play stays disabled in this case while the equip button is offered.
                    gunName = item.name;
                    PlayGameBtn.interactable = false;
                }
            }
        }

    }
    /// <summary>
    /// Parses the same way as readingDataRifle but into GameSeries[1]. Running it after the rifle
    /// parse leaves size at the shotgun level count.
    /// </summary>
    private void readingDataShotgun(string file)
    {
        XmlDocument xmldoc = new XmlDocument();
        xmldoc.XmlResolver = null;

        xmldoc.LoadXml(file);



        XmlNode root = xmldoc.LastChild.LastChild;

        int lvl_size = root.ChildNodes.Count;
        size = lvl_size;
        GameSeries[1].level_number = new int[size];
        GameSeries[1].level_objectives = new string[size];
        GameSeries[1].level_reward_cash = new int[size];
        GameSeries[1].level_reward_gold = new int[size];
        GameSeries[1].level_gun_type = new string[size];
        GameSeries[1].xp = new int[size];

        for (int lvl_index = 0; lvl_index < lvl_size; lvl_index++)
        {
            XmlNode lvl_node = root.ChildNodes.Item(lvl_index);
            int lvl_children_size = lvl_node.ChildNodes.Count;
            for (int child_index = 0; child_index < lvl_children_size; child_index++)
            {
                XmlNode n = lvl_node.ChildNodes.Item(child_index);

                if (n.Name == "number")
                {
                    GameSeries[1].level_number[lvl_index] = int.Parse(n.InnerText);
                }
                if (n.Name == "objective")
                {
                    GameSeries[1].level_objectives[lvl_index] = n.InnerText.ToString();
                }
                if (n.Name == "reward_cash")
                {
                    GameSeries[1].level_reward_cash[lvl_index] = int.Parse(n.InnerText);
                }
                if (n.Name == "reward_gold")
                {
                    GameSeries[1].level_reward_gold[lvl_index] = int.Parse(n.InnerText);
                }
                if (n.Name == "gun")
                {
                    GameSeries[1].level_gun_type[lvl_index] = n.InnerText.ToString();
                }
                if (n.Name == "weather")
                {
                    GameSeries[1].weatherName = n.InnerText.ToString();
                }
                if (n.Name == "xp")
                {
                    GameSeries[1].xp[lvl_index] = int.Parse(n.InnerText);
                }


            }

        }
    }
    /// <summary>
    /// Shotgun counterpart of DrawingUI_rifle. It reads CurrentShotgunLevel without a default and
    /// relies on Awake having seeded it to 1.
    /// </summary>
    public void DrawingUI_shotgun()
    {
        GameSeries[1].panel_title_series.text = "Assault Series";
        GameSeries[1].panel_currentLevelText.text = GameSeries[1].level_number[PlayerPrefs.GetInt("CurrentShotgunLevel") - 1].ToString() + "/" + GameSeries[1].level_number.Length.ToString();
        GameSeries[1].currentLevel_info.text = GameSeries[1].level_number[PlayerPrefs.GetInt("CurrentShotgunLevel") - 1].ToString() + "/" + GameSeries[1].level_number.Length.ToString();
        GameSeries[1].panel_currentObjText.text = GameSeries[1].level_objectives[PlayerPrefs.GetInt("CurrentShotgunLevel") - 1].ToString();
        GameSeries[1].panel_currentCashRewardText.text = GameSeries[1].level_reward_cash[PlayerPrefs.GetInt("CurrentShotgunLevel") - 1].ToString();
        GameSeries[1].panel_currentGoldRewardText.text = GameSeries[1].level_reward_gold[PlayerPrefs.GetInt("CurrentShotgunLevel") - 1].ToString();
        if (GameSeries[1].weatherName.Equals("sunny"))
        {
            GameSeries[1].weatherIcon.sprite = sunnyIcon;
        }
        else if (GameSeries[1].weatherName.Equals("cloudy"))
        {
            GameSeries[1].weatherIcon.sprite = cloudyIcon;
        }
        seriesName = "shotgun";
        foreach (Sprite item in GameSeries[1].myGuns)
        {
            // Uses the same name match as the rifle panel, here against the shotgun gun sprites.
            if (item.name == GameSeries[1].level_gun_type[PlayerPrefs.GetInt("CurrentShotgunLevel") - 1])
            {
                GameSeries[1].panel_currentGun.sprite = item;
                GameSeries[1].panel_currentGunText.text = "Required " + GameSeries[1].level_gun_type[PlayerPrefs.GetInt("CurrentShotgunLevel") - 1];
                // check if the gun is already equipped
                if (!PlayerPrefs.GetString("current_shotgun").Equals("none"))
                {
                    // Equipped state comes from current_shotgun, using the same "none" test as for
                    // rifles.
                    GameSeries[1].equipBtn.image.sprite = GameSeries[1].equiped;
                    GameSeries[1].equipBtn.interactable = false;
                    PlayGameBtn.interactable = true;
                }
                else
                {
                    GameSeries[1].equipBtn.image.sprite = GameSeries[1].equip;
                    GameSeries[1].equipBtn.interactable = true;
                    gunName = item.name;
                    PlayGameBtn.interactable = false;
                }
            }
        }


    }
}
