/*
 * Rotates the object about z while the game is neither paused nor over, and ends the game when a
 * collision with an object tagged hero begins; in arc mode it swings between start minus angl2 and
 * start plus angl1, otherwise it spins continuously.
 */
using UnityEngine;

public class wall_circle_script : MonoBehaviour {
	public bool isOnClockRotated = true;
	public bool isArcRotated;
	public float rotationSpeed;
	public float angl1;
	public float angl2;
	
	private float rotateTo;
	private float rotationCounter;
	
	private game_pause_script pause;
	private game_information_script gInf;
	
	// Use this for initialization
	void Start () {
		pause = GameObject.FindGameObjectWithTag ("pause").GetComponent<game_pause_script> ();
		gInf = GameObject.FindGameObjectWithTag("game_info_object").GetComponent<game_information_script>();
		
		rotateTo = transform.eulerAngles.z;
		// Starting the counter at one side makes the first swing cover only the other side of the
		// arc.
		if(isOnClockRotated)
			rotationCounter+=angl1;
		else
			rotationCounter+=angl2;
	}
	
	// Update is called once per frame
	void Update () {
		if (!pause.enable && !gInf.isGameOver) {
			Rotate();
		}
	}

	void OnCollisionEnter2D(Collision2D coll) {
		if(coll.gameObject.tag=="hero")
			gInf.StartGameOver();
	}
	
	private void Rotate()
	{
		if (rotationSpeed > 0) 
		{
			if(!isArcRotated)
			{
				if (Mathf.Abs(rotateTo-transform.eulerAngles.z)<1)
				{
					if(isOnClockRotated) 
					{
						rotateTo-=rotationSpeed*Time.deltaTime;
					}
					else rotateTo+=rotationSpeed*Time.deltaTime;
					
					// Wrapping keeps the target in the 0 to 360 range that eulerAngles reads back,
					// so the one degree check above keeps matching.
					if(rotateTo<0)rotateTo=360+rotateTo;
					if(rotateTo>=360)rotateTo=rotateTo-360;
				}
			}
			else
			{
				float rt = Time.deltaTime*rotationSpeed;
				rotationCounter+=rt;
				if(isOnClockRotated) 
				{
					rotateTo-=rt;
				}
				else rotateTo+=rt;
				
				if(rotationCounter>=angl1+angl2)
				{
					isOnClockRotated=!isOnClockRotated;
					rotationCounter=0;
				}
			}
			
			Quaternion newRotation = Quaternion.Euler (0,0,rotateTo);
			transform.rotation=newRotation;
		}
	}
}
