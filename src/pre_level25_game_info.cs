/*
 * Shows an intro before level_25. The enemy starts transparent and fades in at transparentSpeed
 * per second once showTime seconds have passed. After 4 unpaused seconds, level_25_death is stored
 * as 0 and ssObject is asked to open level_25.
 */
using UnityEngine;

public class pre_level25_game_info : MonoBehaviour {

	public pre_level_5_one_eye_script enemy;
	
	public float showTime = 2;
	public float transparentSpeed = 1;
	
	private float enemyTransparent;
	
	private game_pause_script pause;
	
	private screensaver_script ssObject;
	
	// Use this for initialization
	void Start ()
	{
		SetTransparent();
		
		pause = GameObject.FindGameObjectWithTag("pause")
		.GetComponent<game_pause_script>();		
		
		ssObject = GameObject.FindGameObjectWithTag("screensaver")
		.GetComponent<screensaver_script>();
	
	}
	
	private float showCounter;
	private float changeSceneCounter;
		
	void Update ()
	{
		if (!pause.enable)
		{
	
				if (changeSceneCounter < 4)
			changeSceneCounter += Time.deltaTime;
			else
			{
			PlayerPrefs.SetInt("level_25_death",0);
			
			ssObject.Open("level_25",-1);
			}


			
		if (showCounter < showTime)
		showCounter += Time.deltaTime;
		else
		if (enemyTransparent < 1)
		{
		enemyTransparent += transparentSpeed * Time.deltaTime;
		
		// Clamp so that the last step cannot push alpha past 1.
		if (enemyTransparent > 1)
		enemyTransparent = 1;
		
		SetTransparent();		
		}		
		}
	}
	
	void SetTransparent()
	{
	enemy.SetTransparent(enemyTransparent);	
	}
}
