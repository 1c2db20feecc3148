/*
 * Drives one gun's menu buttons: enabling it saves gunID as the selected gun, refreshes its
 * buttons and registers with WeaponSelection.instance when set. updateGunStatus shows Play for an
 * unlocked ID, otherwise Buy and the price panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class WeaponStatus : MonoBehaviour
{
    public int gunID;
    public int gunPrice;
    public GameObject buyBtn;
    public GameObject playBtn;
    public GameObject pricePanel;
    void OnEnable()
    {
        PrefsManager.setSelectedGun(gunID);
        updateGunStatus(gunID);
        if(WeaponSelection.instance)
        WeaponSelection.instance.selectedWeapon = gameObject.GetComponent<WeaponStatus>();
     
    }

    public void updateGunStatus(int gunID)
    {
        if (PrefsManager.getGunStatus(gunID) == PrefsManager.unLocked)
        {
            buyBtn.SetActive(false);
            pricePanel.SetActive(false);
            playBtn.SetActive(true);
        }else
        {
            buyBtn.SetActive(true);
            pricePanel.SetActive(true);
            playBtn.SetActive(false);
        }
    }
}
