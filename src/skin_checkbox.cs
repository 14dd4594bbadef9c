/*
 * Shows the check mark for a bought item. Init shows checkedControl only when item is both bought
 * and enabled. A click toggles item.isEnable and lets item.SetEnable store it, which re-runs Init
 * on the item's checkbox.
 */
using UnityEngine;

public class skin_checkbox : MonoBehaviour {
	private game_pause_script pause;
	public Transform checkedControl;
	
	public bool isChecked;
	
	public skin_item_script item;

	// Use this for initialization
	void Start () {
		
		Init();
		
		// pause controller
		pause = GameObject.FindGameObjectWithTag("pause")
		.GetComponent<game_pause_script>();
		
	}
	
	public void Init()
	{
		isChecked = item.isEnable && item.isFixed;
		checkedControl.active = isChecked && checkedControl != null;
	}
	
	void OnMouseUp()
	{
		if (!pause.enable)
		{
		
		item.isEnable = !item.isEnable;
		item.SetEnable();
		
		}
	}
}
