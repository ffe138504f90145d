using UnityEngine;
using System.Collections;

/// <summary>
/// On an enemy's bullet effect object (AIshoot.Bulletefftct): the standing gun whose GunBarrelEnd
/// child the enemy fires from.
/// </summary>
public class AIbulletdisable : MonoBehaviour {

	public GameObject Standbullet;
}
