/*
 * Shows CountTimer's energy countdown on labels. OnEnable subscribes to two CountTimer events, and
 * Start caches either GUIText or TextMesh components from TimerTexts and LivesTexts, chosen by
 * isGUIText. Each timer tick formats the remaining seconds, writes the timer and lives labels,
 * then calls the lives handler itself. Both handlers reload Energuypage.Mee.Energycount from the
 * GameLifes PlayerPrefs key rather than reading their int arguments.
 */
using UnityEngine;
using System;

public class UpdateLives : MonoBehaviour 
{
	public bool isGUIText;
	public DateTime CustomSetup;
	public GameObject[]  TimerTexts;
	public GameObject[] LivesTexts;
	
	// Game object references
	private GUIText[] setGUITexts;
	private GUIText[] SetGUILivesTexts;

	private TextMesh[] setTextMeshes;
	private TextMesh[] SetLivesTextMeshes;


	
	void Awake()
	{
		// CountTimer.Instance must already exist here, since Awake dereferences it without a
		// check.
		CountTimer.Instance.SetDefaults();
	}
	
	void Start () 
	{
		// Only one pair of arrays is filled, chosen by isGUIText, and each object in TimerTexts
		// and LivesTexts must carry the matching component.
		if(isGUIText)
		{
		setGUITexts = new GUIText[TimerTexts.Length];
			SetGUILivesTexts = new GUIText[LivesTexts.Length];
		for(int i = 0; i < TimerTexts.Length; i++)
		{
			setGUITexts[i] = TimerTexts[i].GetComponent<GUIText>();
		}
			for(int i = 0; i < LivesTexts.Length; i++)
			{
				SetGUILivesTexts[i] = LivesTexts[i].GetComponent<GUIText>();
			}
		}
		else
		{
		    setTextMeshes = new TextMesh[TimerTexts.Length];
			SetLivesTextMeshes = new TextMesh[LivesTexts.Length];
			for(int i = 0; i < TimerTexts.Length; i++)
		    	{
			    setTextMeshes[i] = TimerTexts[i].GetComponent<TextMesh>();
		        }
			for(int i = 0; i < LivesTexts.Length; i++)
			{
				SetLivesTextMeshes[i] = LivesTexts[i].GetComponent<TextMesh>();
			}
	    }
	}
	
	void OnEnable()
	{
		CountTimer.UpdateTimerTextsEvent += UpdateTimerTextsEventHandler;
		CountTimer.UpdateLivesTextEvent += HandleUpdateLivesTextEvent;
	}
	
	void OnDisable()
	{
		CountTimer.UpdateTimerTextsEvent -= UpdateTimerTextsEventHandler;
		CountTimer.UpdateLivesTextEvent -= HandleUpdateLivesTextEvent;
	}
	private void HandleUpdateLivesTextEvent(int lives) {

				Energuypage.Mee.Energycount = PlayerPrefs.GetInt ("GameLifes");

		if (!isGUIText) {

			for (int i = 0; i < SetLivesTextMeshes.Length; i++) {
				
				// Below 10 energy, lives labels are left as they were. At 10 or more they show the
				// count, or "Energy" once a "GivenLives" key is saved, as the timer tick writes them.
				if (Energuypage.Mee.Energycount >= CountTimer.Maxlives) {
					SetLivesTextMeshes [i].text = PlayerPrefs.HasKey ("GivenLives") ? "Energy" : Energuypage.Mee.Energycount.ToString ();
				} 
				else 
				{

				}
			}
		} else {

			// The GUIText branch writes Energy at full energy whether or not GivenLives is saved.
			for (int i = 0; i < SetGUILivesTexts.Length; i++) {
				if (Energuypage.Mee.Energycount >= CountTimer.Maxlives) {
					SetGUILivesTexts [i].text = "Energy";
				} 
        else 
				{
				}
			}
		}
	}
	private void UpdateTimerTextsEventHandler(int totalseconds)
	{
		// For example, 125 seconds gives 2 and 5, shown as Waiting Time 02 : 05.
		int minleft = totalseconds/60; // minutes left
		int secondsleft = totalseconds%60; // remainder of seconds
		Energuypage.Mee.Energycount = PlayerPrefs.GetInt ("GameLifes");
		string timertext = "Waiting Time " + minleft.ToString().PadLeft(2,'0')  + " : " + secondsleft.ToString().PadLeft(2,'0');
		
		// Full energy replaces the countdown with Full. Below full, a tick of exactly zero returns
		// before any label or the lives handler is touched.
		if(Energuypage.Mee.Energycount >= CountTimer.Maxlives)
		{
			timertext = "Full";
		}
		else if(minleft == 0 && secondsleft == 0)
		{
			return;
		}
		
		//  update each game object which is using GUI.text on buttons etc.
		// the timer display is in each game object
		if(isGUIText)
		{
			for(int i = 0; i < setGUITexts.Length; i++)
			{
				setGUITexts[i].text = timertext;
	

			}
			for(int i = 0; i < SetGUILivesTexts.Length; i++)
			{
				if (Energuypage.Mee.Energycount >= CountTimer.Maxlives) 
				{
					SetGUILivesTexts [i].text = "Energy";
				} 
				else 
				{ 
				}
			}
		}
		else
		{
			//  update each object which is using TextMesh 
			for(int i = 0; i < setTextMeshes.Length; i++)
			{
				setTextMeshes[i].text = timertext;

			
	
			}
			for(int i = 0; i < SetLivesTextMeshes.Length; i++)
			{
				// A saved GivenLives key shows Energy even below full; without it, the lives
				// labels show the count only at full energy.
				if (PlayerPrefs.HasKey ("GivenLives")) {

					SetLivesTextMeshes [i].text = "Energy"; 
				}
				else if(Energuypage.Mee.Energycount >= CountTimer.Maxlives)
				{
					SetLivesTextMeshes[i].text = Energuypage.Mee.Energycount.ToString();
					
				}
				else
				{

				}

			}
		}
			// Applies the lives rule after the timer rule, so at full energy it rewrites the same
			// labels.
			HandleUpdateLivesTextEvent (Energuypage.Mee.Energycount);
	}
}
