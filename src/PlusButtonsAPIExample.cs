using UnityEngine;
using System.Collections;

/// <summary>
/// The row of plus (share and follow) buttons on the menu and level-complete screens.
/// </summary>
public class PlusButtonsAPIExample : MonoBehaviour {
	public GameObject Plusbuttons;
	public static PlusButtonsAPIExample mee;

	void Awake()
	{
		mee = this;
	}

	public void HideButtons()
	{
		Plusbuttons.SetActive(false);
	}
}
