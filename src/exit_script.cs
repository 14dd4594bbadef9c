/*
 * Sets gInf.isWin and isGameOver when an object tagged hero collides with this one, which stops
 * camera input and hero dialogs.
 */
using UnityEngine;

public class exit_script : MonoBehaviour {
	
	game_information_script gInf;
	// Use this for initialization
	void Start () {
		gInf = GameObject.FindGameObjectWithTag("game_info_object").GetComponent<game_information_script>();	
	}
	
	void OnCollisionEnter2D(Collision2D coll)
	{
		if(coll.gameObject.tag=="hero")
		{
			gInf.isWin = true;
			gInf.isGameOver = true;
		}
	}
}
