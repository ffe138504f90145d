using UnityEngine;

/// <summary>
/// The energy timer. The saved energy is the PlayerPrefs int "GameLifes", at most Maxlives. While
/// it is below the maximum, one energy comes back every Refillseconds (scaled time). The timer is
/// kept across scene loads, so the refill goes on while a level is played.
/// </summary>
public class CountTimer : MonoBehaviour {

	public delegate void UpdateTimerTexts (int Secondsleft);
	public delegate void UpdateLivesText (int Lives);
	/// <summary>
	/// Raised every second and when the energy changes, with the seconds left until the next
	/// energy comes back (0 when full).
	/// </summary>
	public static event UpdateTimerTexts UpdateTimerTextsEvent;
	/// <summary>
	/// Raised when the energy changes, with the new count.
	/// </summary>
	public static event UpdateLivesText UpdateLivesTextEvent;

	public const int Maxlives = 10;
	public const int Refillseconds = 300;
	const string Liveskey = "GameLifes";

	static CountTimer instance;
	/// <summary>
	/// Made on first use when no scene has placed one yet: UpdateLives asks for it in its Awake.
	/// </summary>
	public static CountTimer Instance {
		get {
			if (!instance) {
				new GameObject ("CountTimer").AddComponent<CountTimer> ();
			}
			return instance;
		}
	}

	int Secondsleft = Refillseconds;

	void Awake ()
	{
		// One timer only: a copy placed in a scene the kept timer comes back to removes itself.
		if (instance && instance != this) {
			Destroy (this);
			return;
		}
		instance = this;
		DontDestroyOnLoad (gameObject);
		InvokeRepeating ("Countdown", 1, 1);
	}

	/// <summary>
	/// A fresh install starts with full energy.
	/// </summary>
	public void SetDefaults ()
	{
		if (!PlayerPrefs.HasKey (Liveskey)) {
			PlayerPrefs.SetInt (Liveskey, Maxlives);
		}
	}

	/// <summary>
	/// Adds energy up to the maximum: a finished level or a watched video gives one.
	/// </summary>
	public void AddLives (int Count)
	{
		int Lives = PlayerPrefs.GetInt (Liveskey) + Count;
		if (Lives > Maxlives) {
			Lives = Maxlives;
		}
		PlayerPrefs.SetInt (Liveskey, Lives);
		Changed (Lives);
	}

	/// <summary>
	/// Takes one energy for a mission start. A refill already under way keeps its progress; from
	/// full, a whole interval starts.
	/// </summary>
	public void DecreaseLive ()
	{
		int Lives = PlayerPrefs.GetInt (Liveskey);
		if (Lives > 0) {
			Lives--;
			PlayerPrefs.SetInt (Liveskey, Lives);
		}
		Changed (Lives);
	}

	void Countdown ()
	{
		int Lives = PlayerPrefs.GetInt (Liveskey);
		if (Lives < Maxlives) {
			Secondsleft--;
			if (Secondsleft <= 0) {
				Secondsleft = Refillseconds;
				AddLives (1);
				return;
			}
		}
		Timertick (Lives);
	}

	void Changed (int Lives)
	{
		if (UpdateLivesTextEvent != null) {
			UpdateLivesTextEvent (Lives);
		}
		Timertick (Lives);
	}

	void Timertick (int Lives)
	{
		// Full energy waits a whole interval again after the next mission start.
		if (Lives >= Maxlives) {
			Secondsleft = Refillseconds;
		}
		if (UpdateTimerTextsEvent != null) {
			UpdateTimerTextsEvent (Lives >= Maxlives ? 0 : Secondsleft);
		}
	}
}
