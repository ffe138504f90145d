/*
 * Scene singleton holding hint sprites, with hint texts kept in a static array.
 */
using UnityEngine;

public class LCHint : MonoBehaviour
{
	public Sprite silencer, armour, bombBarel;
	
	public static string[] discriptions = {
		"Use Silencer to complete this level easily",
		"Use Armour to survive for long time",
		"Blast the barells to make more damage"
	} ;
	public static LCHint Instance;
	void Awake()
	{
		Instance=this;
		}
}
