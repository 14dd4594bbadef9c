using UnityEngine;

/// <summary>
/// Destroys its object after about one second of unpaused time; paused frames do not count.
/// </summary>
public class part_script : MonoBehaviour {

	private float counter = 0;
	private game_pause_script pause;
	
	// Use this for initialization
	void Start () {
		pause = GameObject.FindGameObjectWithTag ("pause").GetComponent<game_pause_script> ();
	}
	
	// Update is called once per frame
	void Update () {
		if(!pause.enable)
		{
			if(counter<1)counter=counter+Time.deltaTime;else Destroy(gameObject);
		}
	}
}
