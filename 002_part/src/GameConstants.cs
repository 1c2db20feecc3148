/*
 * Keeps kill counters, a contract count and daily-mission state in PlayerPrefs, so they persist
 * between sessions. Constructing an instance seeds each counter key with 0 and the mission key
 * with "NotDone", but only for keys that are absent, so saved progress survives. The static
 * accessors then read and write those same keys. Daily setters take an amount to add, game setters
 * add exactly one per call, and the last three getters read cash, gold and level keys that
 * GameController seeds.
 */
using UnityEngine;

public class GameConstants
{
    /// <summary>
    /// Must run once before the static accessors are relied on; GameController.Start does this by
    /// creating a throwaway instance. Building it again does no harm, because each key is written
    /// only when HasKey reports it missing.
    /// </summary>
    public GameConstants()
    {
        if (!PlayerPrefs.HasKey("Daily_Chiefs_kills"))
        {
            PlayerPrefs.SetInt ("Daily_Chiefs_kills", 0);
        }
        if (!PlayerPrefs.HasKey("Daily_Soldiers_kills"))
        {
            PlayerPrefs.SetInt ("Daily_Soldiers_kills", 0);
        }
        if (!PlayerPrefs.HasKey("Daily_Rangers_kills"))
        {
            PlayerPrefs.SetInt ("Daily_Rangers_kills", 0);
        }
        if (!PlayerPrefs.HasKey("Daily_Enemy_kills"))
        {
            PlayerPrefs.SetInt ("Daily_Enemy_kills", 0);
        }

        if (!PlayerPrefs.HasKey("Game_Chiefs_kills"))
        {
            PlayerPrefs.SetInt ("Game_Chiefs_kills", 0);
        }
        if (!PlayerPrefs.HasKey("Game_Soldiers_kills"))
        {
            PlayerPrefs.SetInt ("Game_Soldiers_kills", 0);
        }
        if (!PlayerPrefs.HasKey("Game_Rangers_kills"))
        {
            PlayerPrefs.SetInt ("Game_Rangers_kills", 0);
        }
        if (!PlayerPrefs.HasKey("Game_Enemy_kills"))
        {
            PlayerPrefs.SetInt ("Game_Enemy_kills", 0);
        }
        if (!PlayerPrefs.HasKey("Game_Contracts"))
        {
            PlayerPrefs.SetInt ("Game_Contracts", 0);
        }
        if (!PlayerPrefs.HasKey("Game_Daily_Mission"))
        {
            PlayerPrefs.SetString ("Game_Daily_Mission", "NotDone");
        }
    }

    public static int getDailyChiefs()
    {
        return PlayerPrefs.GetInt ("Daily_Chiefs_kills");
    }

    /// <summary>
    /// This adds to the stored count rather than replacing it: with 4 stored, setDailyChiefs(3)
    /// stores 7. The other daily setters use the same read, add and write steps.
    /// </summary>
    public static void setDailyChiefs(int inc)
    {
        PlayerPrefs.SetInt("Daily_Chiefs_kills" , getDailyChiefs() + inc);
    }

    public static int getDailySoldiers()
    {
        return PlayerPrefs.GetInt ("Daily_Soldiers_kills");
    }

    public static void setDailySoldiers(int inc)
    {
        PlayerPrefs.SetInt("Daily_Soldiers_kills" , getDailySoldiers() + inc);
    }

    public static int getDailyRangers()
    {
        return PlayerPrefs.GetInt ("Daily_Rangers_kills");
    }

    public static void setDailyRangers(int inc)
    {
        PlayerPrefs.SetInt("Daily_Rangers_kills" , getDailyRangers() + inc);
    }

    public static int getDailyEnemy()
    {
        return PlayerPrefs.GetInt ("Daily_Enemy_kills");
    }

    public static void setDailyEnemy(int inc)
    {
        PlayerPrefs.SetInt("Daily_Enemy_kills" , getDailyEnemy() + inc);
    }

    /// <summary>
    /// Zeroes each daily counter by adding its own negation, e.g. a stored 7 plus -7 gives 0. It
    /// also writes the DailyTaskAll key, which is separate from the Game_Daily_Mission key used by
    /// getDailyMission and setDailyMission.
    /// </summary>
    public static void resetDailyPrefs()
    {
        setDailySoldiers (getDailySoldiers () * -1);
        setDailyChiefs (getDailyChiefs () * -1);
        setDailyRangers (getDailyRangers () * -1);
        setDailyEnemy (getDailyEnemy () * -1);

        PlayerPrefs.SetString ("DailyTaskAll", "NotDone");
    }

    public static int getGameChiefs()
    {
        return PlayerPrefs.GetInt ("Game_Chiefs_kills");
    }

    /// <summary>
    /// Takes no argument and adds one per call, unlike the daily setters; the other Game setters
    /// below work the same way.
    /// </summary>
    public static void setGameChiefs()
    {
        PlayerPrefs.SetInt("Game_Chiefs_kills" , getGameChiefs() + 1);
    }

    public static int getGameSoldiers()
    {
        return PlayerPrefs.GetInt ("Game_Soldiers_kills");
    }

    public static void setGameSoldiers()
    {
        PlayerPrefs.SetInt("Game_Soldiers_kills" , getGameSoldiers() + 1);
    }

    public static int getGameRangers()
    {
        return PlayerPrefs.GetInt ("Game_Rangers_kills");
    }

    public static void setGameRangers()
    {
        PlayerPrefs.SetInt("Game_Rangers_kills" , getGameRangers() + 1);
    }

    public static int getGameEnemy()
    {
        return PlayerPrefs.GetInt ("Game_Enemy_kills");
    }

    public static void setGameEnemy()
    {
        PlayerPrefs.SetInt("Game_Enemy_kills", getGameEnemy() + 1);
    }

    public static int getGameContracts()
    {
        return PlayerPrefs.GetInt("Game_Contracts");
    }

    public static void setGameContracts()
    {
        PlayerPrefs.SetInt("Game_Contracts", getGameContracts() + 1);
    }

    public static string getDailyMission()
    {
        return PlayerPrefs.GetString("Game_Daily_Mission");
    }

    /// <summary>
    /// Overwrites the stored string with the value given; the constructor's default is "NotDone".
    /// </summary>
    public static void setDailyMission(string value)
    {
        PlayerPrefs.SetString("Game_Daily_Mission", value);
    }

    /// <summary>
    /// These three getters read keys seeded by GameController.setDefaultGamePrefs, not by this
    /// class's constructor.
    /// </summary>
    public static int getTotalCash(){
        return PlayerPrefs.GetInt("total_cash");
    }

    public static int getTotalGold(){
        return PlayerPrefs.GetInt("total_gold");
    }

    public static int getPlayerLevel(){
        return PlayerPrefs.GetInt("curr_lvl");
    }
}
