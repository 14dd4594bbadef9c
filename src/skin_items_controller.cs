/*
 * Forwards an item's on or off state to hero. Turning on an unbought item switches off every other
 * enabled unbought item, both on hero and in its isEnable flag, without storing anything.
 */
using UnityEngine;

public class skin_items_controller : MonoBehaviour
 {

   	
public skin_item_script[] items;

public skin_hero_script hero;

// Use this for initialization
void Start ()
	{	

	}
	
	
	
	
	public void SetItemEnable(int id, bool state, bool isFixed)
    {
	hero.SetItemEnable(id,state);
	
	if (!isFixed && state)
	for (int i=0;i<items.Length;i++)
		if (items[i].isEnable && items[i].id != id && !items[i].isFixed)
			{
			hero.SetItemEnable(items[i].id,false);
			items[i].isEnable = false;
			}
    }
}
