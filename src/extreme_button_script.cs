/*
 * On click, unless paused, asks the screensaver to open challenge_map with -1.
 */
using UnityEngine;

public class extreme_button_script : button_script {
  
	void OnMouseUp()
	{
		if(!pause.enable)
		{
			ssObject.Open("challenge_map", -1);
		}	
	}
}
