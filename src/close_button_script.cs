/*
 * On click, unless paused, calls the screensaver's Open with an empty string and -1.
 */
using UnityEngine;

public class close_button_script : button_script {
	
	void OnMouseUp()
	{
		if(!pause.enable)
		{
			ssObject.Open(string.Empty, -1);
		}	
	}
}
