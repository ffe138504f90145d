using UnityEngine;

public class Opponentmelee : MonoBehaviour {
	/// <summary>
	/// Static references shared across scenes; nothing shown here clears them.
	/// </summary>
	public static GameObject Meleeopponent = null;
	public static GameObject Silentkillopponent;
	// Use this for initialization
	void Start () {
	
	}
}
