/*
 * Shows an intro before level_10. The enemy's sprites fade in at transparentSpeed per second once
 * showTime seconds have passed. After 4 unpaused seconds, the stored level_10_death value is reset
 * to 0 and ssObject is asked to open level_10.
 */
using UnityEngine;

public class pre_level10_game_info : MonoBehaviour {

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
		
		
		pause = GameObject.FindGameObjectWithTag("pause").GetComponent<game_pause_script>();		
		
		ssObject = GameObject.FindGameObjectWithTag("screensaver").GetComponent<screensaver_script>();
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
			PlayerPrefs.SetInt("level_10_death",0);
			
			ssObject.Open("level_10",-1);
			}
					
			
		if (showCounter < showTime)
		showCounter += Time.deltaTime;
		else
		if (enemyTransparent < 1)
		{
		enemyTransparent += transparentSpeed * Time.deltaTime;
		
		// Clamp so that alpha ends exactly at 1 and the fade stops on the next frame.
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
