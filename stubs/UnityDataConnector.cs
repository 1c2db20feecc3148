// Stand-in for the cloud-sheet connector, whose sheet can't be reached here: each record is kept
// in a local list and logged.
using System.Collections.Generic;
using UnityEngine;

public class UnityDataConnector : MonoBehaviour
{
    public readonly List<KeyValuePair<string, float>> records = new List<KeyValuePair<string, float>>();

    public void SaveDataOnTheCloud(string name, float value)
    {
        records.Add(new KeyValuePair<string, float>(name, value));
        Debug.Log("SaveDataOnTheCloud " + name + " " + value);
    }
}
