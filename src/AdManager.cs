using UnityEngine;
using System.Collections;
using UnityEngine.Advertisements;

/// <summary>
/// The hub between the screens and the billing, ad and share services. Purchases go to the
/// billing service, and only a purchase it reports as completed grants anything.
/// </summary>
public class AdManager : MonoBehaviour {
	public enum PageType { InGame, LC, LF, LvlSelection, Upgrade }

	public static AdManager instance;

	// Coins added by each coin pack, by product index (Storebuy1 is 0 ... Storebuy7 is 6). Index 5
	// is the biggest pack, the one the screens offer when cash runs short.
	int[] Coinpacks = new int[] { 1000, 3000, 7500, 20000, 50000, 150000, 500 };
	// Coins added by the discount offer (index 7).
	int Discountcoins = 25000;
	// The unlocked-level count that opens every level; the screens test for 100.
	int Alllevels = 100;
	const string Adsgameid = "1000001";

	void Awake()
	{
		instance = this;
		if (!Advertisement.isInitialized)
		{
			Advertisement.Initialize(Adsgameid);
		}
	}

	// The billing events are static, so only an enabled manager listens; one destroyed with its
	// scene stops listening.
	void OnEnable()
	{
		GoogleIAB.purchaseSucceededEvent += Purchasesucceeded;
		GoogleIAB.purchaseFailedEvent += Purchasefailed;
	}

	void OnDisable()
	{
		GoogleIAB.purchaseSucceededEvent -= Purchasesucceeded;
		GoogleIAB.purchaseFailedEvent -= Purchasefailed;
	}

	/// <summary>
	/// Starts the purchase of a product. With unlockAll false, index is a coin pack (0 to 6) or the
	/// discount offer (7); with unlockAll true, 0 is all levels and 1 all guns.
	/// </summary>
	public void BuyItem(int index, bool unlockAll)
	{
		int product = index;
		if (unlockAll)
		{
			product = 8 + index;
		}
		Debug.Log("Buying " + InAppPurchaseManager.allSkus[product]);
		GoogleIAB.purchaseProduct(InAppPurchaseManager.allSkus[product]);
	}

	// Grants what the reported product grants, whoever started the purchase.
	void Purchasesucceeded(string sku)
	{
		int product = System.Array.IndexOf(InAppPurchaseManager.allSkus, sku);
		Debug.Log("Purchase completed: " + sku);
		if (product >= 0 && product < Coinpacks.Length)
		{
			Addcoins(Coinpacks[product]);
		}
		else if (product == 7)
		{
			PlayerPrefs.SetString(Upgradepage.Discountpurchased, "true");
			Addcoins(Discountcoins);
		}
		else if (product == 8)
		{
			PlayerPrefs.SetString(Upgradepage.Puchasealllevels, "true");
			PlayerPrefs.SetInt(Upgradepage.Levelsunlocked, Alllevels);
		}
		else if (product == 9)
		{
			PlayerPrefs.SetString(Upgradepage.Puchaseallguns, "true");
			PlayerPrefs.SetString(Upgradepage.Snippergunsunlocked, "111111");
			PlayerPrefs.SetString(Upgradepage.Assaultgunsunlocked, "111111");
		}
		else
		{
			Debug.Log("Unknown product " + sku + ": nothing granted");
			return;
		}
		Refreshscreens();
	}

	void Purchasefailed(string error)
	{
		Debug.Log("Purchase failed: " + error);
	}

	void Addcoins(int coins)
	{
		PlayerPrefs.SetInt(Upgradepage.Earnedcash, PlayerPrefs.GetInt(Upgradepage.Earnedcash) + coins);
	}

	// Shows the new cash on the screens that show it, and hides the unlock-all buttons of what is
	// now owned.
	void Refreshscreens()
	{
		string cash = string.Empty + PlayerPrefs.GetInt(Upgradepage.Earnedcash);
		if (Storepage.Mee)
		{
			Storepage.Mee.Availableamount.text = cash;
		}
		if (Upgradepage.Mee)
		{
			Upgradepage.Mee.Checkcash();
			if (PlayerPrefs.GetString(Upgradepage.Puchaseallguns) == "true")
			{
				Upgradepage.Mee.Unlockallguns.SetActive(false);
			}
		}
		if (Levelselection.Mee && PlayerPrefs.GetString(Upgradepage.Puchasealllevels) == "true")
		{
			Levelselection.Mee.Unlockalllevelsbtn.SetActive(false);
			Levelselection.Mee.Checklevels();
		}
		if (Checklevelstatus.Obj)
		{
			Transform cashtext = Checklevelstatus.Obj.Cashbtn.transform.FindChild("Cashtext");
			if (cashtext)
			{
				cashtext.GetComponent<TextMesh>().text = cash;
			}
			Checklevelstatus.Obj.CheckUnlockallbuttons();
		}
	}

	/// <summary>
	/// Called when the player reaches a page: an ad is shown there if the ad service has one
	/// ready; otherwise nothing happens and play goes on.
	/// </summary>
	public void RunActions(PageType page, int level, int kills)
	{
		Debug.Log("AdManager page " + page + " level " + level + " kills " + kills);
		if (!Advertisement.IsReady(null))
		{
			return;
		}
		ShowOptions options = new ShowOptions();
		options.resultCallback = Adresult;
		Advertisement.Show(null, options);
	}

	void Adresult(ShowResult result)
	{
		Debug.Log("Ad ended: " + result);
	}

	/// <summary>
	/// Shares the level-complete story through the Facebook wrapper; logged out, it asks for the
	/// login first and records that a share was asked for.
	/// </summary>
	public void FacebookShare(int index)
	{
		if (!FBMainMenu.Instance)
		{
			return;
		}
		if (FB.IsLoggedIn)
		{
			FBMainMenu.Instance.ShareLevelComplete();
		}
		else
		{
			FBMainMenu.IsShareOnLoggedIn = true;
			FBMainMenu.Instance.LoginEventHandler();
		}
	}
}
