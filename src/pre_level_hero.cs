/*
 * Shows the stored equipment once at start: for keys 1 to 7, items[i-1] is activated only when
 * both its bought and enabled flags are nonzero, so items needs seven entries.
 */
using UnityEngine;

public class pre_level_hero : MonoBehaviour {

	public Transform[] items;
	
	
	// Use this for initialization
	void Start () {
	

	
	        	
				bool buy = false;
				bool enable = false;
				
				string str = string.Empty;
				
				for (int i=1;i<8;i++)
				{
				// ckecking buy
				 
				str = "hero_item_"+i+"_buy";
				
				buy = PlayerPrefs.GetInt(str,0)!=0;
				 
				// checking enabling
				str = "hero_item_"+i+"_enable";
				
				enable = PlayerPrefs.GetInt(str,0)!=0;
				
				if (buy && enable)
				items[i-1].active = true;
				}

	}
}
