using UnityEngine;
using System.Collections;

public class PellatoTMUtils {

	/// <summary>
	/// Returns the same strings in a shuffled order. The array passed in is left as it was.
	/// </summary>
	public static string[] RandomizeStrings(string[] strings)
	{
		string[] shuffled = (string[])strings.Clone();
		for (int i = shuffled.Length - 1; i > 0; i--)
		{
			int j = Random.Range(0, i + 1);
			string temp = shuffled[i];
			shuffled[i] = shuffled[j];
			shuffled[j] = temp;
		}
		return shuffled;
	}
}
