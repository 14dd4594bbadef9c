/*
 * Moves the object back and forth in z once TIME_OUT unpaused seconds have passed. States s1 to s7
 * alternate z between -7 and -5, holding each value for 0.1 to 0.5 seconds, and s7 leaves the
 * object at z = -9. With repeat set, the sequence starts again repeatTime seconds after it ends.
 */
using UnityEngine;

public class title_script : MonoBehaviour {

	public float TIME_OUT = 8f;
	private float counter;
	
	enum states
	{
	s1,
	s2,
	s3,
	s4,
	s5,
	s6,
	s7,
	sNone
	}
	
	private float animateCounter;
	private float animateTime;
	
	/// <summary>
	/// st defaults to s1, the first enum value, and animateTime starts at 0, so s1 fires on the
	/// first frame after TIME_OUT.
	/// </summary>
	private states st;
	
	public bool repeat;
	
	private float repeatCounter;
	public float repeatTime = 6f;
	
	private game_pause_script pause;

	// Use this for initialization
	void Start () {
	
	// pause controller
	pause = GameObject.FindGameObjectWithTag("pause")
	.GetComponent<game_pause_script>();
	
	}
	
	// Update is called once per frame
	void Update () {

	
	// if pause is enable, stop moving
	if (!pause.enable)
	{
	
	
	// counter is never reset, so TIME_OUT delays only the first run.
	if (counter < TIME_OUT)
	{
	counter += Time.deltaTime;
	}
	else
	if (st != states.sNone)
	{
	if (animateCounter < animateTime)
	animateCounter += Time.deltaTime;
	else
	{
	Vector3 pos = transform.position;
	
	if (st == states.s1)
		{
			pos.z = -7;
			animateCounter = 0;
			st = states.s2;
			
			animateTime = 0.1f;
		}
		else
			if (st == states.s2)
			{
				pos.z = -5;
				animateCounter = 0;
				st = states.s3;
				
				animateTime = 0.5f;
			}
			else
				if (st == states.s3)
				{
					pos.z = -7;
					animateCounter = 0;
					st = states.s4;
					
					animateTime = 0.1f;
				}
				else
				if (st == states.s4)
				{
					pos.z = -5;
					animateCounter = 0;
					st = states.s5;
					
					animateTime = 0.4f;
				}
				else
				if (st == states.s5)
				{
					pos.z = -7;
					animateCounter = 0;
					st = states.s6;
					
					animateTime = 0.2f;
				}
				else
				if (st == states.s6)
				{
					pos.z = -5;
					animateCounter = 0;
					st = states.s7;
					
					animateTime = 0.5f;
				}
				else
				if (st == states.s7)
				{
					pos.z = -9;
					animateCounter = 0;
					st = states.sNone;
					
					animateTime = 0;
				}
			
	transform.position = pos;
	}
	}
	else
	if (repeat)
	{
	if (repeatCounter < repeatTime)
	repeatCounter += Time.deltaTime;
	else
	{
	repeatCounter = 0;
	// s7 left animateTime at 0, so s1 runs on the next frame.
	st = states.s1;
	}
	}	
	}
	}
}
