/*
 * Trigger sensor on an enemy: while no attack is under way, touching a destroyed enemy or AI
 * character, or the player from under an Enemyhead, makes the root MoveAI run Enemystatuscheck if
 * its health is above zero.
 */
using UnityEngine;

public class Enemychecker : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	void OnTriggerEnter(Collider col)
	{	
		if(!MoveAI.Isattacking){
		if(col.gameObject.tag == "Enemy" || col.gameObject.tag == "AIcharacter"){
			if(col.transform.root.GetComponent<DisableplayerAI>().Isdestroyed && transform.root.GetComponent<MoveAI>()){
				if(transform.root.GetComponent<MoveAI>().Health > 0)
					transform.root.GetComponent<MoveAI>().Enemystatuscheck();
			}
		}
		// The player branch also needs no Level2help and an enemy that has not already seen the
		// player.
		if(col.gameObject.tag == "Player" && !Level2help.Mee && transform.parent.tag == "Enemyhead"){
			if(transform.root.GetComponent<MoveAI>() && transform.root.GetComponent<MoveAI>().Health > 0)
			if(!transform.root.GetComponent<MoveAI>().Isseen)
			transform.root.GetComponent<MoveAI>().Enemystatuscheck();	
		}
		}
	}
}
