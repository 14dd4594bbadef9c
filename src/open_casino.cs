/*
 * On click, unless paused, asks the screensaver to open casino with -1.
 */
using UnityEngine;

public class open_casino : button_script {
	
	void OnMouseUp()
	{
		if(!pause.enable)
		{
			ssObject.Open("casino", -1);
		}	
	}
}
