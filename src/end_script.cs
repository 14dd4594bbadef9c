/*
 * Plays a closing scene. After showTime unpaused seconds the enemy fades in from fully
 * transparent, and once about 5.9 unpaused seconds have passed, every unpaused frame asks the
 * screensaver to open the map scene.
 */
using UnityEngine;

public class end_script : MonoBehaviour {
	
	public pre_level_5_one_eye_script enemy;
	public float showTime=2;
	public float transparentSpeed=1;
	
	private float enemyTransparent;
	private game_pause_script pause;
	private screensaver_script ssObject;
	private float showCounter;
	private float changeSceneCounter;
	
	// Use this for initialization
	void Start () {
		// Applies the starting transparency of 0 before the first frame is drawn.
		SetTransparent();
		pause=GameObject.FindGameObjectWithTag("pause").GetComponent<game_pause_script>();
		ssObject=GameObject.FindGameObjectWithTag("screensaver").GetComponent<screensaver_script>();
	}
	
	// Update is called once per frame
	void Update () {
		if(!pause.enable)
		{
		if(changeSceneCounter<5.9f)
		changeSceneCounter+=Time.deltaTime;
		else
		ssObject.Open("map",-1);	
		
		if(showCounter<showTime)
		showCounter+=Time.deltaTime;
		else
		{
			if(enemyTransparent<1)
			{
				enemyTransparent+=transparentSpeed*Time.deltaTime;
				// Clamps the value so the enemy never receives a transparency above 1.
				if(enemyTransparent>1)
				enemyTransparent=1;
				SetTransparent();
				
			}
			
		}
		
		}
	}
	
	void SetTransparent()
	{
		enemy.SetTransparent(enemyTransparent);
	}
	
}
