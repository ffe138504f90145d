/*
 * Drives one gun's upgrade panel. It reads per-gun upgrade levels from PlayerPrefs strings, shows
 * the owned value and the next level's price on TextMesh labels, and copies the resulting stats
 * into static fields on Sniper or Weaponscript. Each saved string holds one decimal digit per gun,
 * and Gunnumber picks the digit. The three Purchase methods spend Earnedcash, raise that digit and
 * call Checkvalues again, so the labels and stats follow the new level. Issnipergun chooses both
 * the PlayerPrefs keys and the static class that receives the stats.
 */
using UnityEngine;

public class Gunupgradesetup : MonoBehaviour
{
	/// <summary>
	/// 1-based position of this gun's digit in each saved upgrade string, so 1 reads the first
	/// character.
	/// </summary>
	public int Gunnumber=1;
	public bool Issnipergun;
	/// <summary>
	/// Cost arrays are indexed by the current level, which gives the next purchase price. Value
	/// arrays are indexed by level minus one, which gives what has been bought. Each cost array's
	/// length is the level at which the panel shows EQUIP.
	/// </summary>
	public float[] Gunammocost;
	public float[] Gunammovalues;
	public float[] Gunscopecost;
	public float[] Gunscopevalues;
	public float[] Gunsielncercost;
	public float[] Gunsilentvalue;
	/// <summary>
	/// Reloadtime is read at the ammo level, while Stability and Power are read at the scope level.
	/// </summary>
	public float[] Reloadtime;
	public float[] Stability;
	public float[] Power;

	public TextMesh Ammoscosttext;
	public TextMesh Scopecosttext;
	public TextMesh Silencercosttext;

	public TextMesh AssignPowertext;
	public TextMesh AssignMagazinetext;
	public TextMesh AssignStabilitytext;
	public TextMesh AssignScopetext;
	public TextMesh AssignReloadtimetext;
	/// <summary>
	/// Texts shown while the matching level is still 0; Initialmagazines is also parsed as an int.
	/// </summary>
	public string Initailpower;
	public string Initialmagazines;
	public string Initialstability;
	public string Initialscope;
	public string Initialreloadtime;

	[HideInInspector]
	public string Gunstring;
	[HideInInspector]
	public string Ammostring;
	[HideInInspector]
	public string Scopestring;
	[HideInInspector]
	public string Silencerstring;
	/// <summary>
	/// Levels parsed from the saved strings, each a single digit from 0 to 9.
	/// </summary>
	[HideInInspector]
	public int Gunindex;
	[HideInInspector]
	public int Gunscopeindex;
	[HideInInspector]
	public int Gunammoindex;
	[HideInInspector]
	public int Gunsilentindex;
	/// <summary>
	/// Stats worked out by Checkvalues and copied to the static weapon fields at its end.
	/// </summary>
	int Totalcash;
	float Ammovalue,Scopvalue,Powevalue,Silencevalue;

	void  Start ()
	{
		// Brings the ammo and scope price buttons to full alpha. The first read of saved levels
		// happens two seconds later through Invoke.
		iTween.ColorTo (Ammoscosttext.transform.parent.gameObject, iTween.Hash ("alpha", 1, "time", 0.05f));
		iTween.ColorTo (Scopecosttext.transform.parent.gameObject, iTween.Hash ("alpha", 1, "time", 0.05f));
		Invoke ("Checkvalues", 2f);
	}
	    public void  Checkvalues ()
	{
		
		if (Issnipergun) {
			Gunstring = PlayerPrefs.GetString (Upgradepage.Snippergunsunlocked);
			Ammostring = PlayerPrefs.GetString (Upgradepage.Snippergunammo);
			Scopestring = PlayerPrefs.GetString (Upgradepage.Snippergunscope); 
			Silencerstring = PlayerPrefs.GetString (Upgradepage.Snippergunsilent);
		} else {
			Gunstring = PlayerPrefs.GetString (Upgradepage.Assaultgunsunlocked);
			Ammostring = PlayerPrefs.GetString (Upgradepage.Assalutgunammo);
			Scopestring = PlayerPrefs.GetString (Upgradepage.Assalutgunscope); 
			Silencerstring = PlayerPrefs.GetString (Upgradepage.Assalutgunsilent);

		}
		// Each character is one gun's level, so with Ammostring "203" and Gunnumber 3 the ammo
		// level is 3. Every string must be at least Gunnumber characters long.
		Gunindex = int.Parse (Gunstring [Gunnumber - 1].ToString ());
		Gunammoindex = int.Parse (Ammostring [Gunnumber - 1].ToString ());
		Gunscopeindex = int.Parse (Scopestring [Gunnumber - 1].ToString ());
		Gunsilentindex = int.Parse (Silencerstring [Gunnumber - 1].ToString ());

	


	// Level 0 means nothing is bought yet, so the initial text is shown and the first price,
	// Gunammocost[0], is offered.
	if (Gunammoindex < 1) {
		AssignMagazinetext.text = Initialmagazines;
		Ammoscosttext.text = "" + Gunammocost [Gunammoindex];
			AssignReloadtimetext.text=""+Reloadtime [Gunammoindex]+" sec";
		Ammoscosttext.transform.parent.gameObject.GetComponent<Collider> ().enabled = true;
		iTween.FadeTo (Ammoscosttext.transform.parent.gameObject, iTween.Hash ("alpha", 1, "islocal", true, "time", 0.05f));
		Ammovalue=int.Parse(Initialmagazines);

	} else {
		AssignMagazinetext.text = "" + Gunammovalues [Gunammoindex - 1];
		// More levels remain while the level is below the cost array's length. With three costs,
		// levels 1 and 2 offer Gunammocost[1] and Gunammocost[2], and level 3 shows EQUIP.
		if (Gunammoindex < Gunammocost.Length) {
			Ammoscosttext.text=""+Gunammocost[Gunammoindex];
				AssignReloadtimetext.text=""+Reloadtime [Gunammoindex]+" sec";
			Ammoscosttext.transform.parent.gameObject.GetComponent<Collider>().enabled=true;
			iTween.FadeTo(Ammoscosttext.transform.parent.gameObject,iTween.Hash("alpha",1,"islocal",true,"time",0.05f));
				Ammovalue=Gunammovalues[Gunammoindex-1];
		} else {

			// At the top level the button's collider is turned off so it can no longer be clicked,
			// and the button fades to half alpha. The reload label keeps its previous text.
			Ammoscosttext.text="EQUIP";
			Ammoscosttext.transform.parent.gameObject.GetComponent<Collider>().enabled=false;
			iTween.FadeTo(Ammoscosttext.transform.parent.gameObject,iTween.Hash("alpha",.5f,"islocal",true,"time",.5f));
				Ammovalue=Gunammovalues[Gunammoindex-1];
		
		}
	}
	// The scope level also drives the stability and power labels and the Power value.
	if (Gunscopeindex < 1) {
		AssignScopetext.text = Initialscope;
		Scopecosttext.text = "" + Gunscopecost [Gunscopeindex];
				AssignStabilitytext.text=Initialstability;
				AssignPowertext.text=""+Initailpower;
		Scopecosttext.transform.parent.gameObject.GetComponent<Collider> ().enabled = true;
		iTween.FadeTo (Scopecosttext.transform.parent.gameObject, iTween.Hash ("alpha", 1, "islocal", true, "time", 0.05f));
				Scopvalue=Gunscopevalues[Gunscopeindex];
				Powevalue=Power[Gunscopeindex];

	} else {
		AssignScopetext.text = "" + Gunscopevalues [Gunscopeindex - 1];
		if (Gunscopeindex < Gunscopecost.Length) {
			Scopecosttext.text=""+Gunscopecost[Gunscopeindex];
						AssignStabilitytext.text=""+Stability[Gunscopeindex]+"%";
						AssignPowertext.text=""+Power[Gunscopeindex];
						Scopecosttext.transform.parent.gameObject.GetComponent<Collider>().enabled=true;
						iTween.FadeTo(Scopecosttext.transform.parent.gameObject,iTween.Hash("alpha",1,"islocal",true,"time",0.05f));
						// This branch takes its stats from the current level's entries, while the
						// top-level branch below reads the entry at level minus one.
						Scopvalue=Gunscopevalues[Gunscopeindex];
						Powevalue=Power[Gunscopeindex];

		} else {

			Scopecosttext.text="EQUIP";
			Scopecosttext.transform.parent.gameObject.GetComponent<Collider>().enabled=false;
			iTween.FadeTo(Scopecosttext.transform.parent.gameObject,iTween.Hash("alpha",.5f,"islocal",true, "time",.5f));
						Scopvalue=Gunscopevalues[Gunscopeindex-1];
						Powevalue=Power[Gunscopeindex-1];
		
		}
	}
	// Silencevalue becomes 1 only when every silencer level has been bought.
	Silencevalue = 0;
	if (Gunsilentindex < 1) {

		Silencercosttext.text = "" + Gunsielncercost [Gunsilentindex];
		Silencercosttext.transform.parent.gameObject.GetComponent<Collider> ().enabled = true;
		iTween.FadeTo (Silencercosttext.transform.parent.gameObject, iTween.Hash ("alpha", 1, "islocal", true, "time", 0.05f));
						Silencevalue=0;

	}
	else if (Gunsilentindex <Gunsielncercost.Length ) {

		// When some silencer levels are bought but not all, only the price label changes; the
		// collider and alpha stay as they were.
		Silencercosttext.text = "" + Gunsielncercost [Gunsilentindex];
						Silencevalue=0;
					}else{
			Silencercosttext.text="EQUIP";
			Silencercosttext.transform.parent.gameObject.GetComponent<Collider>().enabled=false;
			iTween.FadeTo(Silencercosttext.transform.parent.gameObject,iTween.Hash("alpha",.5f,"islocal",true, "time",.5f));
			Silencevalue=1;

						}
		// The results go to static fields, so every reader of Sniper or Weaponscript sees the
		// stats from whichever panel ran Checkvalues last.
		if (Issnipergun) {
						// Power entries are fractions of 100, so 0.45 gives 45, 0.5 gives 50 and 1 gives 100.
						Sniper.Powervalue = Mathf.RoundToInt (Powevalue * 100);
						Sniper.Magazinesvalue = Ammovalue;
						Sniper.Scopevalue = Scopvalue;
						Sniper.Silencevalue = Silencevalue;
			} else {
						Weaponscript.Powervalue = Mathf.RoundToInt (Powevalue * 100);
					Weaponscript.Magazinesvalue = Ammovalue;
						Weaponscript.Scopevalue = Scopvalue;
						Weaponscript.Silencevalue = Silencevalue;
			}

	}
	/// <summary>
	/// Compares cash with the current level's price, deducts it, raises this gun's ammo digit by
	/// one and refreshes the panel. Without enough cash it opens the store's coin pack offer
	/// instead.
	/// </summary>
	public void Purchasemagazines(){
	print("Earned cash"+PlayerPrefs.GetInt(Upgradepage.Earnedcash));
		Totalcash = PlayerPrefs.GetInt(Upgradepage.Earnedcash);
		// Gunammoindex must be below Gunammocost.Length. Checkvalues disables this button once the
		// level reaches that length.
		if (Totalcash>=Gunammocost [Gunammoindex]) {
			// The float cost passes through its string into int.Parse, so costs must be whole
			// numbers.
			Totalcash-=int.Parse(Gunammocost [Gunammoindex].ToString());
			PlayerPrefs.SetInt(Upgradepage.Earnedcash,int.Parse(Totalcash.ToString()));
			string updaetxt=string.Empty;
			int idx=0;
	
			if(Issnipergun)
			{
			updaetxt=PlayerPrefs.GetString(Upgradepage.Snippergunammo);
			idx=int.Parse(updaetxt[Gunnumber-1].ToString());
			idx+=1;
			char[] updateChar = updaetxt.ToCharArray ();
			// char.Parse needs a one-character string, so a level can rise to 9 at most. For
			// example, "120" with Gunnumber 2 becomes "130".
			updateChar[Gunnumber-1] = char.Parse (idx.ToString ());
			updaetxt = new string (updateChar);
			PlayerPrefs.SetString(Upgradepage.Snippergunammo, updaetxt);
				
			}
			else{
			updaetxt=PlayerPrefs.GetString(Upgradepage.Assalutgunammo);
						idx=int.Parse(updaetxt[Gunnumber-1].ToString());
						idx+=1;
						char[] updateChar = updaetxt.ToCharArray ();
						updateChar [Gunnumber-1] = char.Parse (idx.ToString ());
						updaetxt = new string (updateChar);
						PlayerPrefs.SetString(Upgradepage.Assalutgunammo, updaetxt);
			}
			// Re-reads the string just saved, so the labels, collider and weapon stats match the
			// new level.
			Checkvalues();

		}else{

		print("No inventory");

		Storepage.Mee.ShowHighestcoinpack();
		}
	
	}
		/// <summary>
		/// Same flow as Purchasemagazines, using the scope price and the scope string.
		/// </summary>
		public void    Purchasescopes()
		{
		
		
		Totalcash = PlayerPrefs.GetInt(Upgradepage.Earnedcash);
		if (Totalcash>=Gunscopecost [Gunscopeindex]) {
						Totalcash-=int.Parse(Gunscopecost [Gunscopeindex].ToString());
						PlayerPrefs.SetInt(Upgradepage.Earnedcash,int.Parse(Totalcash.ToString()));
						string updaetxt=string.Empty;
						int idx=0;
						char[] updateChar;
						if(Issnipergun)
						{
						updaetxt=PlayerPrefs.GetString(Upgradepage.Snippergunscope);
						idx=int.Parse(updaetxt[Gunnumber-1].ToString());
						idx+=1;
						 updateChar = updaetxt.ToCharArray ();
						updateChar[Gunnumber-1] = char.Parse (idx.ToString ());
						updaetxt = new string (updateChar);
						PlayerPrefs.SetString(Upgradepage.Snippergunscope, updaetxt);
							
						}
						else{
						updaetxt=PlayerPrefs.GetString(Upgradepage.Assalutgunscope);
												idx=int.Parse(updaetxt[Gunnumber-1].ToString());
												idx+=1;
						updateChar = updaetxt.ToCharArray ();
						updateChar [Gunnumber-1] = char.Parse (idx.ToString ());
						updaetxt = new string (updateChar);
												PlayerPrefs.SetString(Upgradepage.Assalutgunscope, updaetxt);
						}
						Checkvalues();
			
			}else{


			Storepage.Mee.ShowHighestcoinpack();
			}
		}
	/// <summary>
	/// Same flow for silencers. It also tells Upgradepage to show its equip-silencer control for
	/// this gun type.
	/// </summary>
	public void    Purchasesilencers()
		{
		Totalcash = PlayerPrefs.GetInt(Upgradepage.Earnedcash);
		if (Totalcash>=Gunsielncercost [Gunsilentindex]) {
						Totalcash-=int.Parse(Gunsielncercost [Gunsilentindex].ToString());
						PlayerPrefs.SetInt(Upgradepage.Earnedcash,Mathf.CeilToInt(Totalcash));
						string updaetxt=string.Empty;
						int idx=0;char[] updateChar;
						if(Issnipergun)
						{
						updaetxt=PlayerPrefs.GetString(Upgradepage.Snippergunsilent);
						idx=int.Parse(updaetxt[Gunnumber-1].ToString());
						idx+=1;
						 updateChar = updaetxt.ToCharArray ();
						updateChar[Gunnumber-1] = char.Parse (idx.ToString ());
						updaetxt = new string (updateChar);
						PlayerPrefs.SetString(Upgradepage.Snippergunsilent, updaetxt);
						Upgradepage.Mee.ShowEquipSilencer(true);
							
						}
						else{
						updaetxt=PlayerPrefs.GetString(Upgradepage.Assalutgunsilent);
												idx=int.Parse(updaetxt[Gunnumber-1].ToString());
												idx+=1;
						updateChar = updaetxt.ToCharArray ();
						updateChar [Gunnumber-1] = char.Parse (idx.ToString ());
						updaetxt = new string (updateChar);
												PlayerPrefs.SetString(Upgradepage.Assalutgunsilent, updaetxt);
												Upgradepage.Mee.ShowEquipAssultSilencer(true);

						}
			Checkvalues();
			
			}else{
						Storepage.Mee.ShowHighestcoinpack();
						}
		}

	/// <summary>
	/// Resets one gun's silencer digit to 0. Assignedgunnumber is a 0-based position, unlike
	/// Gunnumber, so 0 clears the first gun. It does not call Checkvalues, so the labels stay as
	/// they are until the next refresh.
	/// </summary>
	public void    Clearsilencers(int Assignedgunnumber)
		{
	
						string updaetxt=string.Empty;
						int idx=0;
						
						 
						if(Issnipergun)
						{
						updaetxt=PlayerPrefs.GetString(Upgradepage.Snippergunsilent);
						idx=int.Parse(updaetxt[Assignedgunnumber].ToString());
						idx=0;
						
						char[] updateChar = updaetxt.ToCharArray ();
						updateChar[Assignedgunnumber] = char.Parse (idx.ToString ());
						updaetxt = new string (updateChar);
						PlayerPrefs.SetString(Upgradepage.Snippergunsilent, updaetxt);
							
						}
						else{
						updaetxt=PlayerPrefs.GetString(Upgradepage.Assalutgunsilent);
												idx=int.Parse(updaetxt[Assignedgunnumber].ToString());
												idx=0;
						char[] updateChar = updaetxt.ToCharArray ();
						updateChar [Assignedgunnumber] = char.Parse (idx.ToString ());
						updaetxt = new string (updateChar);
												PlayerPrefs.SetString(Upgradepage.Assalutgunsilent, updaetxt);

						}
					
			
		}
		void Update(){
		// Pressing Space re-reads the saved levels and redraws the panel.
		if(Input.GetKeyDown(KeyCode.Space))
			Checkvalues();

		}
}
