using UnityEngine;
using System.Collections;

/// <summary>
/// The shared game settings object: the promo-code prompt, the loader shown while a scene loads,
/// and short messages (toasts).
/// </summary>
public class gameConfigs : MonoBehaviour {
	public static gameConfigs mee;
	// While true, the shared buttons below the exit and quit handling do nothing.
	public static bool ismoreGamesShowing;
	public GameObject Asyncloader;
	public TextMesh Toasttext;
	public GameObject Promoprompt;
	public TextMesh Promotext;
	// Coins the promo code gives.
	int Promoreward = 275;
	// The code the open prompt accepts; null while no prompt is open.
	string Promocode;

	void Awake()
	{
		mee = this;
		Asyncloader.SetActive(false);
		Toasttext.gameObject.SetActive(false);
		Promoprompt.SetActive(false);
	}

	/// <summary>
	/// Asks the player for a promo code; only the given code grants the reward.
	/// </summary>
	public void usePromoCode(string message, string code)
	{
		Promocode = code;
		Promotext.text = message;
		Promoprompt.SetActive(true);
	}

	// The code the player typed, sent by the native text-entry dialog when it closes.
	void OnPromoCodeEntered(string entered)
	{
		Promoprompt.SetActive(false);
		if (Promocode != null && entered == Promocode)
		{
			PlayerPrefs.SetInt(Upgradepage.Earnedcash, PlayerPrefs.GetInt(Upgradepage.Earnedcash) + Promoreward);
			jarToast("Promo code accepted: " + Promoreward + " coins added");
		}
		else
		{
			jarToast("Wrong promo code");
		}
		Promocode = null;
	}

	/// <summary>
	/// Shows the loader; it goes with the scene being left.
	/// </summary>
	public void showAsyncLoader()
	{
		Asyncloader.SetActive(true);
	}

	/// <summary>
	/// Shows a short message for 2 seconds.
	/// </summary>
	public void jarToast(string message)
	{
		Debug.Log("Toast: " + message);
		Toasttext.text = message;
		Toasttext.gameObject.SetActive(true);
		CancelInvoke("Hidetoast");
		Invoke("Hidetoast", 2f);
	}

	void Hidetoast()
	{
		Toasttext.gameObject.SetActive(false);
	}
}
