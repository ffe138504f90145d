using UnityEngine;
using System.Collections;

/// <summary>
/// The level's ambient sound object. UIcontrol finds it with FindObjectOfType and fades its sound.
/// </summary>
public class Showlevels : MonoBehaviour {
}
