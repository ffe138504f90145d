/*
 * Plays the closing animation of a level. Showfinalanim hides the main camera and shows the
 * finishing set indexed by Settoshow. After Duration seconds, Showcomplete disables controls and
 * opens the level-complete screen. Mee is assigned in Start.
 */
using UnityEngine;

public class Finishinganim : MonoBehaviour {
	public static Finishinganim Mee;
	public GameObject Objecttoshow;
	public bool Isshown;
	public GameObject[] Sets;
	public float Duration=3;//Delay between Transitions
	public int Settoshow=1;
	
	void Start () {
		Mee=this;
		if(Objecttoshow && Objecttoshow.activeSelf)
		{
			Objecttoshow.SetActive(false);
			for(int I=0;I<Sets.Length;I++)
			{
				Sets[I].SetActive(false);
			}
		}
	}

	
	public void Showfinalanim()
	{
		if(Player.Mee)
		{
			Player.Mee.Maincam.SetActive(false);
		}
		if(UIcontrol.Mee)
		{
			UIcontrol.Mee.Alphascreen.SetActive(true);
		}
		Objecttoshow.SetActive(true);
		for(int I=0;I<Sets.Length;I++)
		{
			// Settoshow serves both as the index into Sets and as the Animcount value given to
			// that set's Player animator.
			if(I==Settoshow)
			{
				Sets[I].SetActive(true);
				Sets[I].transform.FindChild("Player").GetComponent<Animator>().SetInteger("Animcount",Settoshow);
			}
			else
			{
				Sets[I].SetActive(false);
			}
		}
		Invoke("Showcomplete",Duration);
		Isshown=true;
	}
	void Maketrue()
	{
		
	}
	void Showcomplete()
	{
		if(UIcontrol.Mee)
		{
			UIcontrol.Mee.Disablecontrols();
			UIcontrol.Mee.Showlevelcompleted();
		}
	}
}
