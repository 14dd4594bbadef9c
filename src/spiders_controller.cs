/*
 * Releases spiders one by one, in array order, every addTime unpaused seconds while the game runs.
 * Each spider is unfrozen and moved to addPosition, and once all are released isDone stops the
 * timer.
 */
using UnityEngine;

public class spiders_controller : MonoBehaviour {
	
	public spider_script[] spiders;
	public Vector3 addPosition;
	
	public float addTime=2f;
	private float addCounter;
	
	private game_information_script gInf;
		private game_pause_script pause;
	
	private int spiderIndex=0;
	private bool isDone=false;
	
	// Use this for initialization
	void Start () {
		pause=GameObject.FindGameObjectWithTag("pause").GetComponent<game_pause_script>();
		gInf=GameObject.FindGameObjectWithTag("game_info_object").GetComponent<game_information_script>();
	}
	
	// Update is called once per frame
	void Update () {
		if(!gInf.isGameOver && !pause.enable)
		{
			// With an empty array this is true at once, so nothing is released.
			if(spiderIndex==spiders.Length)
			isDone=true;
			if(!isDone)
			{
				addCounter+=Time.deltaTime;
				if(addCounter>=addTime)
				{
					spiders[spiderIndex].isFreeze=false;
					spiders[spiderIndex].transform.position=addPosition;
					spiderIndex++;
					addCounter=0;
					
				}
			}
		}
	}
}
