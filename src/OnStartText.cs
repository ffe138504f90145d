/*
 * Clears the TextMesh, then after Startdelay types out mytext one character every letterspeed
 * seconds, re-invoking itself until the string ends.
 */
using UnityEngine;

public class OnStartText : MonoBehaviour {
	public float Startdelay;
	public string mytext;
	char[] Mytextis;
	public float letterspeed = 0.1f;
	int i;
	string str;
	void Start () {
		GetComponent<TextMesh>().text = string.Empty;
		Invoke ("Startnow", Startdelay);
	}
	
	void Startnow(){
		Mytextis = mytext.ToCharArray();
		Invoke ("Strconcact", letterspeed);
	}
	void Strconcact(){
		if(i<mytext.Length){
			str = str + Mytextis[i];
			GetComponent<TextMesh>().text = str;
			i++;
			Invoke("Strconcact",letterspeed);
		}
	}
}
