using UnityEngine;

public class gate_script : MonoBehaviour {
	
	public part_script boom;
	
	game_information_script gInf;
	// Use this for initialization
	void Start () {
		gInf = GameObject.FindGameObjectWithTag("game_info_object").GetComponent<game_information_script>();	
	}
	
	// Update is called once per frame
	void Update () {
		// Replaces the gate with an effect once the flag is set; destroying it stops repeats.
		if(gInf.isGateOpen)
		{
			boom = Instantiate(boom, transform.position, boom.transform.rotation) as part_script;
			
			Destroy(this.gameObject);
		}
	}
}
