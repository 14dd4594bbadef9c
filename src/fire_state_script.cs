/*
 * Reload bar that scales the indicator's height by the time since the camera controller's last
 * shot, divided by gInf.fireSpeed read at Start.
 */
using UnityEngine;

public class fire_state_script : MonoBehaviour {
	
	public Transform indicator;
	
	private camera_controller_script camera;
	private game_information_script gInf;
	
	private float value;
	private float maxValue;
	
	private float maxScale = 1.0f;
	
	// Use this for initialization
	void Start () {
		camera = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<camera_controller_script>();
		gInf = GameObject.FindGameObjectWithTag("game_info_object").GetComponent<game_information_script>();
	
		maxValue = gInf.fireSpeed;
		
		value = maxValue;
		
		maxScale = indicator.localScale.y;
	}
	
	void Update()
	{
		float tmpValue = Time.time-camera.fireTime;
		// Clamping holds the bar at full height once fireSpeed has passed; for example, with
		// fireSpeed 0.5, 0.25 s after a shot gives half height.
		if(tmpValue>maxValue) tmpValue = maxValue;
		if(value!=tmpValue)
		{
			value=tmpValue;
			
			Vector3 tmpScale = indicator.localScale;
			tmpScale.y = maxScale*value/maxValue;
			
			indicator.localScale = tmpScale;
		}
	}
}
