using UnityEngine;
using System.Collections;

/// <summary>
/// Marks the menu's root object; callers only look for it with FindObjectOfType.
/// </summary>
public class Menu : MonoBehaviour {
}
