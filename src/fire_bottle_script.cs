/*
 * Pickup triggered when an object tagged hero enters it. It calls gInf.StartFire, shows an
 * exclusive dialog through heroDialog if none is open, spawns the boom effect at z -8 and destroys
 * itself.
 */
using UnityEngine;

public class fire_bottle_script : MonoBehaviour {
	
	public part_script boom;
	
	game_information_script gInf;
	
	public hero_dialog_script heroDialog;
	
	// Use this for initialization
	void Start () {
		gInf = GameObject.FindGameObjectWithTag("game_info_object").GetComponent<game_information_script>();	
	}
	
	void OnTriggerEnter2D(Collider2D coll)
	{
		if(coll.gameObject.tag=="hero")
		{
			gInf.StartFire();
			
			if(!heroDialog.IsOpened())
			{
				heroDialog.ShowDialog(-1, false, false, -1, true);
			}
			
			Vector3 tmpPos1 = transform.position;
			tmpPos1.z = -8.0f;
			boom = Instantiate(boom, tmpPos1, boom.transform.rotation) as part_script;
			
			Destroy(this.gameObject);
		}
	}
}
