using UnityEngine;

public class level_info_script : MonoBehaviour {
	
	public number_script level;
	
	private game_information_script gInf;
	
	private bool isLevelSet = false;
	// Use this for initialization
	void Start () {
		gInf = GameObject.FindGameObjectWithTag("game_info_object").GetComponent<game_information_script>();
	}
	
	// Update is called once per frame
	void Update () {
	
		// Sets the flag once a level number object exists.
		if(!isLevelSet&&level!=null&&level.gameObject!=null)
		{
			isLevelSet = true;
		}
	}
}
