using UnityEngine;

/// <summary>
/// One reel of the slot machine: shows one of its symbols.
/// </summary>
public class cas_item_script : MonoBehaviour {
	
	public Transform[] items;
	
	public void SetItemActive (int i) {
		for(int j=0;j<items.Length;j++){
			items[j].active = j==i;
		}
	}
	
	public void Reset () {
		foreach(Transform item in items){
			item.active = false;
		}
	}
}
