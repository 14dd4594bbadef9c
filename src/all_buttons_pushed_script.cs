/*
 * Stores the new state when id is in range, then sets gInf.isGateOpen once every button's own
 * GetState returns 1.
 */
using UnityEngine;

public class all_buttons_pushed_script : base_push_buttons_state_script {

	public override void SetButtonState(int id, int state)
	{
		if(id<states.Length)
		{
			states[id] = state;
			bool checkStates = true;
			for(int i=0; i<states.Length; i++)
			{
				if(buttons[i].GetState()!=1)
				{
					checkStates = false;
					break;
				}
			}
			
			if(checkStates)
			{
				gInf.isGateOpen = true;
			}
		}
	}
}
