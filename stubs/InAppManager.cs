// Stand-in for the in-app purchase service, a store that can't be reached here: every purchase
// answers unpaid and grants nothing.
using UnityEngine;

public class InAppManager
{
    public static readonly InAppManager Instance = new InAppManager();

    public void PurchaseCall(string productId) { Debug.Log("PurchaseCall " + productId + ": not paid"); }
}
