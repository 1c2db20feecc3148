/*
 * Drives the weapon shop: OnClickGun shows a gun's name, and buyGun or OnClickBuy then buys or
 * equips it. Ownership lives in PlayerPrefs as a per-gun "<name>_status" string: "unpurchased",
 * "purchased" or "equiped". The equipped gun of each type is kept under "Sniper_CurrentGunName" or
 * "Rifle_CurrentGunName". Paid purchases go through GC.buyFromCash or GC.buyFromGold, and their
 * boolean result decides whether the buy button switches to the equip sprite.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using System;

public class GunStore : MonoBehaviour {
	
	public AudioClip clicksound;
	
	[Header("\tUI")]
	[Space(10)]
	public Text CurrentGunName;
	public Text CurrentGunPrice;
	public Image priceIcon;
	public Sprite cashIcon;
	public Sprite goldIcon;
	public Button buyBtn;
	
	public Sprite buySprite;
	public Sprite equipSprite;
	public Sprite equippedSprite;
	
	
	
	public GameObject RifleContent;
	public GameObject SniperContent;
	public GameController GC;

	/// <summary>
	/// Only "cash" or "gold" lead to a purchase in buyGun, and any other value leaves an
	/// unpurchased gun untouched.
	/// </summary>
	public string priceType;
	public string priceOfGun;

	/// <summary>
	/// buyGun checks the status stored under this Name, while it writes status under
	/// CurrentGunName.text.
	/// </summary>
	public string Name;

	public string TypeOfGun;
	
	[Header("\tUI Values")]
	[Space(10)]
	public Image rangeBar;
	public Image clipBar;
	public Image accuracyBar;
	public Image damageBar;
	public Image GunImg;
	public Sprite[] SniperSprites;
	public Sprite[] RifleSprites;
		
	public Sprite selected,unselected;
	public Button RifleGuns,SniperGuns;
	
	public void sounds()
	{
		if(PlayerPrefs.GetString("Sounds").Equals("True"))
		{
			GetComponent<AudioSource>().PlayOneShot(clicksound);
		}
	}

	void Start () 
	{
		
			// The shop opens showing the stored equipped rifle's name.
			CurrentGunName.text=PlayerPrefs.GetString("Rifle_CurrentGunName");
	}
	
	/// <summary>
	/// The Sniper and Rifle branches match except for the equipped-name key. Each branch has three
	/// cases: an unpurchased gun is paid for, the gun already equipped just shows the equipped
	/// sprite, and any other gun gets equipped.
	/// </summary>
	public void buyGun()
	{
		print("buy gun name"+TypeOfGun);
		if(TypeOfGun.Equals("Sniper"))
		{
			if(PlayerPrefs.GetString(Name+"_status")=="unpurchased")
			{
				if(priceType.Equals("cash"))
				{
					// int.Parse reads the price from the label text, so the label must hold a
					// plain integer or a FormatException is thrown. On success the gun is marked
					// purchased and the type unlocked. On failure the button keeps the buy sprite.
					if(GC.buyFromCash(int.Parse(CurrentGunPrice.text)))
					{
						PlayerPrefs.SetString(CurrentGunName.text+ "_status","purchased");
						PlayerPrefs.SetString(TypeOfGun+"_Gun","Unlocked");
						buyBtn.GetComponent<Image>().sprite=equipSprite;
					}
					else
					{
						buyBtn.GetComponent<Image>().sprite=buySprite;
					}
				}
				else if(priceType.Equals("gold"))
				{
					if(GC.buyFromGold(int.Parse(CurrentGunPrice.text)))
					{
						PlayerPrefs.SetString(CurrentGunName.text+ "_status","purchased");
						buyBtn.GetComponent<Image>().sprite=equipSprite;						
						PlayerPrefs.SetString(TypeOfGun+"_Gun","Unlocked");
					}
					else
					{
						buyBtn.GetComponent<Image>().sprite=buySprite;
					}
				}
			}
			else if(PlayerPrefs.GetString("Sniper_CurrentGunName")==CurrentGunName.text)
			{
				buyBtn.GetComponent<Image>().sprite=equippedSprite;
			}
			else
			{
				// Equipping writes "equiped" for this gun and makes it the stored current sniper.
				// The status of the previously equipped gun is left as it was.
				PlayerPrefs.SetString(CurrentGunName.text+"_status","equiped");
				buyBtn.GetComponent<Image>().sprite=equippedSprite;
				PlayerPrefs.SetString("Sniper_CurrentGunName", CurrentGunName.text);
			}
		}
		else if(TypeOfGun.Equals("Rifle"))
		{
			if(PlayerPrefs.GetString(Name+"_status")=="unpurchased")
			{
				if(priceType.Equals("cash"))
				{
					if(GC.buyFromCash(int.Parse(CurrentGunPrice.text)))
					{
						PlayerPrefs.SetString(CurrentGunName.text+ "_status","purchased");
						PlayerPrefs.SetString(TypeOfGun+"_Gun","Unlocked");
						buyBtn.GetComponent<Image>().sprite=equipSprite;
					}
					else
					{
						buyBtn.GetComponent<Image>().sprite=buySprite;
					}
				}
				else if(priceType.Equals("gold"))
				{
					if(GC.buyFromGold(int.Parse(CurrentGunPrice.text)))
					{
						PlayerPrefs.SetString(CurrentGunName.text+ "_status","purchased");
						buyBtn.GetComponent<Image>().sprite=equipSprite;						
						PlayerPrefs.SetString(TypeOfGun+"_Gun","Unlocked");
					}
					else
					{
						buyBtn.GetComponent<Image>().sprite=buySprite;
					}
				}
			}
			else if(PlayerPrefs.GetString("Rifle_CurrentGunName")==CurrentGunName.text)
			{
				buyBtn.GetComponent<Image>().sprite=equippedSprite;
			}
			else
			{
				// Rifle equip mirrors the sniper case, using the Rifle_CurrentGunName key.
				PlayerPrefs.SetString(CurrentGunName.text+"_status","equiped");
				buyBtn.GetComponent<Image>().sprite=equippedSprite;
				PlayerPrefs.SetString("Rifle_CurrentGunName", CurrentGunName.text);
			}
		}
		
	}
	
	/// <summary>
	/// Shows the gun; only buying or equipping it stores anything.
	/// </summary>
	public void OnClickGun(string gunName)
	{
		CurrentGunName.text=gunName;
	}
	
	/// <summary>
	/// Save writes the preference to disk right away, and OnClickBuy reads this value back later.
	/// </summary>
	public void OnClickGunType(string gunType)
	{
		PlayerPrefs.SetString("CurrentGunType", gunType);
		PlayerPrefs.Save();
	}
	
	/// <summary>
	/// The branch is chosen by CurrentGunType and by the status of the gun currently equipped for
	/// that type, not the displayed gun's status. This path makes no currency call through GC.
	/// </summary>
	public void OnClickBuy()
	{
		if(PlayerPrefs.GetString("CurrentGunType").Equals("Sniper"))
		{
			if(PlayerPrefs.GetString(PlayerPrefs.GetString("Sniper_CurrentGunName")+"_status")=="unpurchased")
			{
				PlayerPrefs.SetString(CurrentGunName.text+ "_status","purchased");
				PlayerPrefs.SetString(TypeOfGun+"_Gun","Unlocked");
				buyBtn.GetComponent<Image>().sprite=equipSprite;
				
			}
			else
			{
				
				PlayerPrefs.SetString(CurrentGunName.text+ "_status","equiped");
				buyBtn.GetComponent<Image>().sprite=equippedSprite;
				PlayerPrefs.SetString("Sniper_CurrentGunName", CurrentGunName.text);
			}
		}
		else if(PlayerPrefs.GetString("CurrentGunType").Equals("Rifle"))
		{
			if(PlayerPrefs.GetString(PlayerPrefs.GetString("Rifle_CurrentGunName")+"_status")=="unpurchased")
			{
				PlayerPrefs.SetString(CurrentGunName.text+ "_status","purchased");
				PlayerPrefs.SetString(TypeOfGun+"_Gun","Unlocked");
				buyBtn.GetComponent<Image>().sprite=equipSprite;
			}
			else
			{
				PlayerPrefs.SetString(CurrentGunName.text+ "_status","equiped");
				buyBtn.GetComponent<Image>().sprite=equippedSprite;
				PlayerPrefs.SetString("Rifle_CurrentGunName",CurrentGunName.text);	
			}
		}
	}	
}
