/*
 * Static wrappers around PlayerPrefs for game progress: per-level stars, best time and completion,
 * level unlock status, current level index, first-play flag, cash total and gun selection. Keys
 * join a prefix, the index and a suffix. Every setter calls PlayerPrefs.Save immediately. Status
 * values are compared against the shared locked, unLocked and completed strings.
 */
using UnityEngine;


public class PrefsManager : MonoBehaviour
{

    public static void setLevelsStars(int level,int stars)
    {
        PlayerPrefs.SetInt("Level"+level+"Stars",stars);
        PlayerPrefs.Save();
    }
    public static int getLevelsStars(int level)
    {
        return PlayerPrefs.GetInt("Level" + level + "Stars",0);
    }
    public static void setLevelBestTime(int level, int second)
    {
        PlayerPrefs.SetInt("Level" + level + "BestTime", second);
        PlayerPrefs.Save();
    }
    public static int getLevelBestTime(int level)
    {
        return PlayerPrefs.GetInt("Level" + level + "BestTime", 0);
    }

    public static void setFirstTimePlay(string status)
    {
        PlayerPrefs.SetString("FirstTimePlayer", status);
        PlayerPrefs.Save();
    }
    public static string getFirstTimePlay()
    {
        return PlayerPrefs.GetString("FirstTimePlayer");
    }
    /// <summary>
    /// Adds amount to the stored total rather than replacing it, so a negative amount subtracts.
    /// </summary>
    public static void setTotalCash(int amount)
    {
        PlayerPrefs.SetInt("PlayerTotalCash", getTotalCash() + amount);
        PlayerPrefs.Save();
    }
    public static int getTotalCash()
    {
        return PlayerPrefs.GetInt("PlayerTotalCash");
    }
    public static void setCurrentLevel(int index)
    {
        PlayerPrefs.SetInt("bottleLevel", index);
        PlayerPrefs.Save();
    }
    /// <summary>
    /// Reads 0 when no level has been stored yet.
    /// </summary>
    public static int getCurrentLevel()
    {
        return PlayerPrefs.GetInt("bottleLevel");
    }

    public static void setLevelCompleteStatus(int index, string status)
    {
        PlayerPrefs.SetString("Level" + index + "CompleteStatus", status);
        PlayerPrefs.Save();
    }
    public static string getLevelCompleteStatus(int index)
    {
        // Defaults to "Null", which never equals completed.
        return PlayerPrefs.GetString("Level" + index + "CompleteStatus","Null");
    }


    public static void setCurrentLevelStatus(int index, string status)
    {
        PlayerPrefs.SetString("bottleLevel" + index + "Status", status);
        PlayerPrefs.Save();
    }
    /// <summary>
    /// Returns an empty string for a level never written, which callers treat as not unlocked.
    /// </summary>
    public static string getCurrentLevelStatus(int index)
    {
        return PlayerPrefs.GetString("bottleLevel" + index + "Status");
    }

    public static void setSelectedGun(int index)
    {
        PlayerPrefs.SetInt("SelectedGun", index);
        PlayerPrefs.Save();
    }
    public static int getSelectedGun()
    {
        return PlayerPrefs.GetInt("SelectedGun");
    }

    public static void setGunStatus(int gunID,string status)
    {
        PlayerPrefs.SetString("SetGun" + gunID + "Status", status);
        PlayerPrefs.Save();
    }

    public static string getGunStatus(int gunID)
    {
        return PlayerPrefs.GetString("SetGun" + gunID + "Status");
    }

    /// <summary>
    /// These static fields are the status strings that are stored and compared; changing one
    /// changes what existing saves match.
    /// </summary>
    public static string locked = "Locked";
    public static string unLocked = "Unlocked";
    public static string completed = "Completed";
    public static string yes = "Yes";
    public static string no = "No";


}
