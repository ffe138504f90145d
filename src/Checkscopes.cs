/*
 * On enable, activates only the scope whose index equals Weaponmanager.Changedweaponnumber; if
 * none matches, all stay off.
 */
using UnityEngine;

public class Checkscopes : MonoBehaviour
{
	public GameObject[] Scopes;
	void OnEnable()
	{
		for(int i=0;i<Scopes.Length;i++)
		{
			if(i==Weaponmanager.Changedweaponnumber)
			{
				
				Scopes[i].SetActive(true);
			}
			else
			{
				
				Scopes[i].SetActive(false);
			}
		}
	}
}
