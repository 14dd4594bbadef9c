/*
 * Shows states[1] while hero.isMoving is true and states[0] otherwise, until the game is over.
 */
using UnityEngine;

public class signal_script : MonoBehaviour {
	public game_information_script gInf;
	public Sprite[] states;
	public hero_script hero;
	private bool oldState;
	
	// Use this for initialization
	void Start () {
		gInf = GameObject.FindGameObjectWithTag("game_info_object").GetComponent<game_information_script>();
	}

	void Update()
	{
		if (!gInf.isGameOver) {
			// oldState starts false, so the sprite is set only after the first change.
			if(hero.isMoving!=oldState){oldState=hero.isMoving; SetState();}
		}
	}
	private void SetState()
	{
		SpriteRenderer spriteR = GetComponent<SpriteRenderer>();
		if (hero.isMoving)
			spriteR.sprite=states[1];
		else
			spriteR.sprite=states[0];
	}
}
