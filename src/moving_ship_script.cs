/*
 * Patrols between movingPoint1 and movingPoint2 at movingSpeed units per second, heading for
 * movingPoint1 first, while the game is neither paused nor over, and ends the game when a
 * collision with an object tagged hero begins.
 */
using UnityEngine;

public class moving_ship_script : MonoBehaviour {
	public game_information_script gInf;
	public Vector2 movingPoint1 = new Vector2(0, 0);
	public Vector2 movingPoint2 = new Vector2(0, 0);
	public float movingSpeed;
	public part_script boom;
	
	private game_pause_script pause;
	
	private bool isMovingFrom1to2 = true;
	
	void Start()
	{
		pause = GameObject.FindGameObjectWithTag ("pause").GetComponent<game_pause_script> ();
		gInf = GameObject.FindGameObjectWithTag("game_info_object").GetComponent<game_information_script>();
	}
	
	// Update is called once per frame
	void Update () {
		if (!pause.enable) {
			if(!gInf.isGameOver)
				MoveObject();
		}
	}

	void OnCollisionEnter2D(Collision2D coll) {
		if(coll.gameObject.tag=="hero")
			gInf.StartGameOver();
	}
	
	private void MoveObject()
	{
		if (movingSpeed > 0) 
		{
			Vector3 pos = transform.position;
			
			Vector2 point;
			if (isMovingFrom1to2) point = movingPoint1; else point = movingPoint2;
			
			float dX = point.x - transform.position.x;
			float dY = point.y - transform.position.y;
			// Dividing by dist gives a unit direction; for a target 3 right and 4 up, speed 2 and
			// a 0.5 second frame, the step is 0.6 by 0.8.
			float dist = Mathf.Sqrt(dX * dX + dY * dY);
			if (dist != 0) {
				pos.x += (dX / dist) * Time.deltaTime * movingSpeed;
				pos.y += (dY / dist) * Time.deltaTime * movingSpeed;
			}
			if ((dX > 0 && pos.x >= point.x) || (dX < 0 && pos.x <= point.x)) pos.x = point.x;
			if ((dY > 0 && pos.y >= point.y) || (dY < 0 && pos.y <= point.y)) pos.y = point.y;
			
			transform.position = pos;
			
			if (pos.x == point.x && pos.y == point.y) isMovingFrom1to2 = !isMovingFrom1to2;
		}
	}
}
