/*
 * Handles one skin slot. Init reads its bought flag (isFixed) and its enabled flag from the
 * PlayerPrefs keys for id+1, shows the buy button and text only while the item is unbought, and
 * shows the checkbox only once it is bought. A click toggles isEnable, and SetEnable stores it for
 * bought items only, refreshes the checkbox and passes the change to controller.
 */
using UnityEngine;

public class skin_item_script : MonoBehaviour
{
private game_pause_script pause;
public skin_items_controller controller;
public int id;
public bool isFixed;
public bool isEnable;

public Transform buyButton;
public Transform buyButtonText;

public skin_checkbox checkbox;

// Use this for initialization
void Start () {

// pause controller
	pause = GameObject.FindGameObjectWithTag("pause")
	.GetComponent<game_pause_script>();

Init();
}

public void Init()
{
string str = "hero_item_"+(id+1)+"_buy";

		
		isFixed = PlayerPrefs.GetInt(str,0)!=0;
		
 
 	// checking enabling
	str = "hero_item_"+(id+1)+"_enable";
	
	isEnable = PlayerPrefs.GetInt(str,0)!=0;
	
	buyButton.active = !isFixed;
	buyButtonText.active = !isFixed;
	
	checkbox.active = isFixed;
	
	SetEnable();

	
}

void OnMouseUp()
{
	if (!pause.enable)
	{

	isEnable = !isEnable;
	
	SetEnable();
	}
}

public void SetEnable()
{
	// Unbought items can be toggled on to preview without anything being stored.
	if (isFixed)
	{
	string str = "hero_item_"+(id+1)+"_enable";
	
	if (isEnable)
	PlayerPrefs.SetInt(str,1);
	else
	PlayerPrefs.SetInt(str,0);
	}
	
	if (checkbox.active)
	checkbox.Init();
	
	controller.SetItemEnable(id,isEnable,isFixed);
}
}
