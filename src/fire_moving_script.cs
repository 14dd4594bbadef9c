/*
 * Moves a particle effect along the points waypoints at constant speed once StartMoving is called.
 * On the last waypoint it stops the particles, parks the object at (-10, -10, 10), marks itself
 * done and opens the gate.
 */
using UnityEngine;

public class fire_moving_script : MonoBehaviour {

	public Vector3[] points;
	public float speed = 1f;
	private bool isStart = false;
	/*Для движения*/
	private float startTime;
	
	private int curPos;
	private float distance;
	public bool isDone = false;

	private game_information_script gInf;
	private game_pause_script pause;

	void Start () {
		transform.position = points[0];
		pause = GameObject.FindGameObjectWithTag("pause").GetComponent<game_pause_script>();
		gInf = GameObject.FindGameObjectWithTag("game_info_object").GetComponent<game_information_script>();

	}

	void Update () {
		if (!gInf.isGameOver && !pause.enable && isStart) {
			// Position is interpolated by the time since the segment started, divided over the
			// segment's length. A segment of length 2 at speed 1 takes two seconds.
			float distCovered = (Time.time - startTime) * speed;
			float fracJourney = distCovered/distance;
			Vector3 newPosition = Vector3.Lerp(points[curPos-1], points[curPos], fracJourney);
			transform.position = newPosition;
			
			// A waypoint counts as reached within 0.02 in both x and y, and reaching it starts the
			// next segment.
			if(Mathf.Abs(newPosition.x - points[curPos].x) < 0.02f && Mathf.Abs(newPosition.y - points[curPos].y) < 0.02f){
				SetPosNext();
			}
		}
	}
	
	void SetPosNext(){
		curPos++;
		if(curPos == points.Length){
			isStart = false;
			isDone = true;
			gInf.isGateOpen = true;
			transform.position = new Vector3(-10f, -10f, 10f);
			ParticleSystem newPar = GetComponent<ParticleSystem>();
			newPar.Stop();
		} else {
			distance = Vector3.Distance(points[curPos-1], points[curPos]);
			startTime = Time.time;
		}
	}
	
	/// <summary>
	/// curPos starts at 0, so the first SetPosNext begins the segment from points[0] to points[1].
	/// </summary>
	public void StartMoving(){
		isStart = true;
		SetPosNext();
		ParticleSystem newPar = GetComponent<ParticleSystem>();
		newPar.Play();
	}
}
