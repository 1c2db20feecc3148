/*
 * Reads the XP threshold and player level for the current level from a bundled XML table into
 * xpNeeded and levelNo.
 */
using UnityEngine;
using System.Xml;
using System.IO;

public class PlayerLevels : MonoBehaviour
{

    private int size;

    public int xpNeeded;
    public int levelNo;

    /// <summary>
    /// Overrides the bundled values with persistentDataPath + file + ".xml" when that file exists.
    /// </summary>
    private void checkFileExists(string file)
    {
        if (File.Exists(getPath(file) + ".xml"))
        {
            string contents = File.ReadAllText(getPath(file) + ".xml");
            readingData(contents);
        }
    }
    string getPath(string name)
    {
        return Application.persistentDataPath + name;
    }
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

    void Start()
    {
        TextAsset txt = Resources.Load("CustomData/PlayerLevels") as TextAsset;
        readingData(txt.text);
    }

    // Reads the xp needed and the player level for the current level from the xml
    void readingData(string file)
    {
        XmlDocument xmldoc = new XmlDocument();
        xmldoc.XmlResolver = null;

        xmldoc.LoadXml(file);
        // Uses the same layout as the series tables: the last child of the document's last node
        // holds one element per level.
        XmlNode root = xmldoc.LastChild.LastChild;

        int lvl_size = root.ChildNodes.Count;
        
        for (int lvl_index = 0; lvl_index < lvl_size; lvl_index++)
        {
            XmlNode lvl_node = root.ChildNodes.Item(lvl_index);
            // Only the child named "xp_" plus curr_lvl is read; curr_lvl 4 selects xp_4, and a
            // missing key reads as 0, giving xp_0. If no child matches, both fields keep their
            // Inspector values.
            if (lvl_node.Name.Equals("xp_" + PlayerPrefs.GetInt("curr_lvl")))
            {
                int lvl_children_size = lvl_node.ChildNodes.Count;
                for (int child_index = 0; child_index < lvl_children_size; child_index++)
                {
                    XmlNode n = lvl_node.ChildNodes.Item(child_index);
                    if (n.Name == "xp_need")
                    {
                        // int.Parse throws on text that is not an integer.
                        xpNeeded = int.Parse(n.InnerText);
                    }
                    else if (n.Name == "player_level")
                    {
                        levelNo = int.Parse(n.InnerText);
                    }
                }
            }

        }
    }

}
