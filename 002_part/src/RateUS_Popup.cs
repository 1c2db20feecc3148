using UnityEngine;

/// <summary>
/// The rate-us prompt: CheckRateUS shows it and btnRateClick opens the store page.
/// </summary>
public class RateUS_Popup : MonoBehaviour
{
    public static RateUS_Popup instance;
    public GameObject popup;
    public string storeURL;

    void Awake()
    {
        instance = this;
    }

    public void CheckRateUS()
    {
        popup.SetActive(true);
    }

    public void btnRateClick()
    {
        Application.OpenURL(storeURL);
    }
}
