/*
 * Runs a timed intro. Once timeOut seconds of unpaused time have passed, it resets the saved
 * level_1_death value and asks the screensaver to open level_1, repeating both calls every later
 * frame. Meanwhile, after showTime seconds, the enemy fades in from fully transparent.
 */
using UnityEngine;

public class pl1_game_info_script : MonoBehaviour {
	public bool closeByTimeOut = false;
	public float timeOut;
	private float timeOutCounter;
	
	public pre_level_5_one_eye_script enemy;
	private float enemyTransparent;
	
	private float showCounter = 0.0f;
	public float showTime = 2.0f;
	public float transparentSpeed = 1.0f;
	
	private game_pause_script pause;
	private screensaver_script ssObject;
	
	// Use this for initialization
	void Start () {
		pause = GameObject.FindGameObjectWithTag ("pause").GetComponent<game_pause_script>();
		ssObject = GameObject.FindGameObjectWithTag ("screensaver").GetComponent<screensaver_script>();
		SetTransparent ();
	}
	
	// Update is called once per frame
	void Update () {
		if (!pause.enable) {
			if (timeOutCounter < timeOut) timeOutCounter += Time.deltaTime;
			else {
				PlayerPrefs.SetInt("level_1_death", 0);
				ssObject.Open ("level_1", -1);
			}
			
			if (showCounter < showTime) showCounter += Time.deltaTime;
			else if (enemyTransparent < 1.0f) {
				enemyTransparent += transparentSpeed * Time.deltaTime;
				if (enemyTransparent > 1.0f) enemyTransparent = 1.0f;
				SetTransparent ();
			}
		}
	}
	
	private void SetTransparent () {
		enemy.SetTransparent (enemyTransparent);
	}
}
