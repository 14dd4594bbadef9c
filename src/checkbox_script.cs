/*
 * Toggle bound to the PlayerPrefs int named by paramName. Start shows checkedControl when the
 * stored value is 1, and each click flips the value between 0 and 1, saves it and updates the
 * control.
 */
using UnityEngine;

public class checkbox_script : MonoBehaviour {
	
	public string paramName = "none";
	
	public Transform checkedControl;
	
	int value;
	
	// Use this for initialization
	void Start () {
		if((paramName!="none")&&(checkedControl!=null))
		{
			value = PlayerPrefs.GetInt(paramName,0);
			checkedControl.active = (value==1);
		}
	}
	
	void OnMouseUp()
	{
		if((paramName!="none")&&(checkedControl!=null))
		{
			if(value==1)
			{
				value = 0;
			}
			else
			{
				value = 1;
			}
			
			PlayerPrefs.SetInt(paramName,value);
			
			checkedControl.active = (value==1);
		}
	}
}
