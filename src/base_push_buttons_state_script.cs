/*
 * Base for button-group handlers. Start finds the game information object by tag and copies each
 * button's current state into states. SetButtonState does nothing here and is left for subclasses
 * to override.
 */
using UnityEngine;

public class base_push_buttons_state_script : MonoBehaviour {
	
	public game_information_script gInf;
	
	public push_button_script[] buttons;
	
	public int[] states;
	
	// Use this for initialization
	void Start () {
		gInf = GameObject.FindGameObjectWithTag("game_info_object").GetComponent<game_information_script>();	
		
		states = new int[buttons.Length];
		
		for(int i=0; i<buttons.Length; i++)
		{
			states[i] = buttons[i].GetState();
		}
	}
	
	public virtual void SetButtonState(int id, int state)
	{
		
	}
}
