/*
 * Keeps a top-ten score table in PlayerPrefs, one name and one score per slot, and prints the
 * stored table on Start. Both reading loops stop at the first missing slot, so entries are
 * expected to run contiguously from slot 1.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using UnityEngine;
using UnityEngine.EventSystems;

public class HighScore : MonoBehaviour {
    private List<Scores> _scores;

    
    // Use this for initialization
    void Start () {
        _scores = new List<Scores>();
        _scores = GetHighScore();

        for (int i = 0; i < _scores.Count; i++)
        {
            print("Name: " +_scores[i].name +  "           Score: " +_scores[i].score);
        }
    }
	
	// Update is called once per frame
	void Update () {
		
	}
  
    /// <summary>
    /// Loads the stored table, then inserts the new entry before the first entry it strictly beats.
    /// With stored scores 90, 70, 50, a score of 80 goes in at position 2. An empty table takes the
    /// entry as its first.
    /// </summary>
    private void SaveHighScore(string name, int score)
    {
        List<Scores> scores = new List<Scores>();
        for (int i = 1; i <= 10; i++)
        {

            if (PlayerPrefs.HasKey("HighScore" + i + "score"))
            {
                Scores s = new Scores();

                s.score = PlayerPrefs.GetInt("HighScore" + i + "score");
                s.name = PlayerPrefs.GetString("HighScore" + i + "name");

                scores.Add(s);
            }
            else
            {
                break;
            }
        }

        if (scores.Count == 0)
        {
            Scores s = new Scores();

            s.name = name;
            s.score = score;

            scores.Add(s);

           
        }else { 

        // A score equal to or lower than every stored entry is not inserted. A list already
        // holding ten entries grows to eleven in memory.
        for (int i = 1; i <= scores.Count && i<= 10; i++)
        {
            if (score > scores[i - 1].score)
            {

                    Scores s = new Scores();

                    s.name = name;
                    s.score = score;

                    scores.Insert(i-1, s);

                break;
            }
        }
    }


        // Only the first ten entries are written back, so an eleventh drops off the table.
        for (int i = 1; i <= 10; i++)
        {
            if (i <= scores.Count)
            {

                PlayerPrefs.SetString("HighScore" + i + "name", scores[i - 1].name);
                PlayerPrefs.SetInt("HighScore" + i + "score", scores[i - 1].score);
            }
            else {
                break;
            }
        }
    }


    private List<Scores> GetHighScore() {


        List<Scores> scores = new List<Scores>();

        for (int i = 1; i <= 10; i++)
        {

            if (PlayerPrefs.HasKey("HighScore" + i + "score"))
            {
                Scores s = new Scores();

                s.score = PlayerPrefs.GetInt("HighScore" + i + "score");
                s.name = PlayerPrefs.GetString("HighScore" + i + "name");

                scores.Add(s);
            }
            else
            {
                break;
            }
        }

        return scores;
    }

    private void OnGUI()
    {
        
    }
}

class Scores
{

    public int score;
    public string name;

}
