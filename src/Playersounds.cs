using UnityEngine;
using System.Collections;

/// <summary>
/// The player's own sounds (slide, breath, footsteps), played on this object's AudioSource.
/// </summary>
public class Playersounds : MonoBehaviour {

	public static Playersounds Mee;
	public AudioClip Slideclip;
	public AudioClip Normalbreathclip;
	public AudioClip Footstepsclip;

	void Awake()
	{
		Mee=this;
	}

	public void Slidesound()
	{
		Playsound(Slideclip);
	}

	public void Normalbreathsound()
	{
		Playsound(Normalbreathclip);
	}

	public void Footstepssound()
	{
		Playsound(Footstepsclip);
	}

	/// <summary>
	/// Silent while the sound is off; a clip already playing is not started again, so callers may
	/// ask every frame.
	/// </summary>
	void Playsound(AudioClip Clip)
	{
		if(GetComponent<AudioSource>() && !Pausescreen.Ismute)
		{
			if(GetComponent<AudioSource>().clip==Clip && GetComponent<AudioSource>().isPlaying)
			{
				return;
			}
			GetComponent<AudioSource>().clip=Clip;
			GetComponent<AudioSource>().Play();
		}
	}
}
