/*
 * Drives the menu scene's energy through taps and simulated time. Starting a mission spends one
 * energy and loads the chosen theme through the Loading scene. With no energy, the energy page
 * opens instead. Spent energy comes back one unit per refill period, up to the maximum. The
 * constructor raises the static popup flags and picks theme 3, so the first test can see the start
 * clear those flags and name LEVEL3. Each test runs Saves and BuildMenu, through Startmission or
 * directly, before any tap.
 */
using UnityEngine;
using Xunit;

/// <summary>Issue 6: energy (CountTimer, Energuypage, UpdateLives) and starting a mission.</summary>
public class EnergyTests : MenuScene
{
	public EnergyTests ()
	{
		Levelselection.Isratepopupshowned = true;
		Upgradepage.Isnativepopupshown = Upgradepage.Isdiscountpopupshown = Upgradepage.Isvisited = true;
		Levelselection.Selectedthemenumber = 3;
	}

	GameObject Startmission ()
	{
		Saves (100);
		BuildMenu ();
		// Callers set GameLifes before this runs, so the count is already stored when the menu is
		// built; the button is parented to the top bar.
		return Button ("Startmission", new Vector3 (3, -4, 10), Topbar);
	}

	[Fact]
	public void StartingAMissionTakesOneEnergyAndLoadsTheChosenTheme ()
	{
		PlayerPrefs.SetInt ("GameLifes", 5);
		GameObject start = Startmission ();
		Tap (start);
		Tap (start);   // a second tap within the second takes nothing more
		Assert.Equal (4, PlayerPrefs.GetInt ("GameLifes"));
		Assert.Equal (4, ActiveBars (Energy));
		Assert.False (Levelselection.Isratepopupshowned);
		Assert.False (Upgradepage.Isnativepopupshown || Upgradepage.Isdiscountpopupshown || Upgradepage.Isvisited);
		// The scene change falls between 0.9 s and 1.05 s after the tap: nothing is loaded at 0.9
		// s, and Loading is there at 1.05 s.
		Seconds (0.9f);
		Assert.Empty (Loaded);
		Seconds (0.15f);
		Assert.Equal ("LEVEL3", Loading.Levelname);
		Assert.Equal (new[] { "Loading" }, Loaded);
		NoScriptErrors ();
	}

	[Fact]
	public void WithoutEnergyTheEnergyPageOpensAndClosingItOffersFreeEnergy ()
	{
		PlayerPrefs.SetInt ("GameLifes", 0);
		GameObject start = Startmission ();
		GameObject close = Button ("Energyclose", Vector3.zero, Energy.Energyset.transform);
		// Setting the local position after parenting keeps the button at (-3, 2, 10) relative to
		// the page, so it travels with the page as it slides in.
		close.transform.localPosition = new Vector3 (-3, 2, 10);
		Tap (start);
		Seconds (2);
		Assert.Equal (0, Energy.Energyset.transform.position.y, 3);
		Assert.Equal (0, ActiveBars (Energy));
		Assert.Equal (0, PlayerPrefs.GetInt ("GameLifes"));
		Assert.Empty (Loaded);

		Tap (close);
		Seconds (1);
		// After the close, the page has left to y 30 and the free-energy popup has come down to y
		// 0, but no scene is loaded.
		Assert.Equal (30, Energy.Energyset.transform.position.y, 3);
		Assert.Equal (0, Menu.Freegamepopup.transform.position.y, 3);
		Assert.Empty (Loaded);
		NoScriptErrors ();
	}

	[Fact]
	public void EnergyRefillsOneAtATimeUpToTheMaximum ()
	{
		// A fresh install: the timer seeds full energy.
		Saves (100);
		BuildMenu ();
		Seconds (1);
		Assert.Equal (CountTimer.Maxlives, PlayerPrefs.GetInt ("GameLifes"));
		Assert.Equal ("Full", Timertext.text);
		Assert.Equal ("10", GameObject.Find ("Livestext").GetComponent<TextMesh> ().text);

		CountTimer.Instance.DecreaseLive ();
		CountTimer.Instance.DecreaseLive ();
		Assert.Equal (8, ActiveBars (Energy));
		Seconds (1);
		Assert.Equal ("Waiting Time 04 : 59", Timertext.text);
		// One second plus Refillseconds minus one makes a full period, so one unit returns (8
		// becomes 9), and the next second shows the countdown begun afresh.
		Seconds (CountTimer.Refillseconds - 1);
		Assert.Equal (9, PlayerPrefs.GetInt ("GameLifes"));
		Assert.Equal (9, ActiveBars (Energy));
		Seconds (1);
		Assert.Equal ("Waiting Time 04 : 59", Timertext.text);
		Seconds (CountTimer.Refillseconds);
		Assert.Equal (10, PlayerPrefs.GetInt ("GameLifes"));
		Assert.Equal ("Full", Timertext.text);

		// Full stays full: neither time nor a finished level goes past the maximum.
		Seconds (5);
		// At the maximum of 10, AddLives(1) leaves the stored count and the bars at 10.
		CountTimer.Instance.AddLives (1);
		Assert.Equal (10, PlayerPrefs.GetInt ("GameLifes"));
		Assert.Equal (10, ActiveBars (Energy));
		NoScriptErrors ();
	}
}
