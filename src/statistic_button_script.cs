/*
 * Opens ssObject with "skin" and -1 on mouse release, unless pause.enable is set.
 */
using UnityEngine;

public class statistic_button_script : button_script {

	void OnMouseUp(){
		if(!pause.enable)
			ssObject.Open("skin", -1);
	}

}
