/*
 * Moves the object back and forth between movingPoint1 and movingPoint2 at movingSpeed units per
 * second, heading for movingPoint1 first, while the game is neither paused nor over.
 */
using UnityEngine;

public class wall_circle_moving_script : MonoBehaviour {
	public Vector2 movingPoint1 = new Vector2(0, 0);
	public Vector2 movingPoint2 = new Vector2(0, 0);
	public float movingSpeed;

	private game_pause_script pause;
	private game_information_script gInf;
	
	private bool isMovingFrom1to2 = true;

	void Start()
	{
		pause = GameObject.FindGameObjectWithTag ("pause").GetComponent<game_pause_script> ();
		gInf = GameObject.FindGameObjectWithTag("game_info_object").GetComponent<game_information_script>();
	}
	
	// Update is called once per frame
	void Update () {
		if (!pause.enable && !gInf.isGameOver) {
			Move ();
		}
	}
	
	private void Move()
	{
		if (movingSpeed > 0) 
		{
			Vector3 pos = transform.position;
			
			Vector2 point;
			if (isMovingFrom1to2) point = movingPoint1; else point = movingPoint2;
			
			float dX = point.x - transform.position.x;
			float dY = point.y - transform.position.y;
			float dist = Mathf.Sqrt(dX * dX + dY * dY);
			// When the object is already at the target, dist is zero, the step is skipped and the
			// flip below sends it toward the other point.
			if (dist != 0) {
				pos.x += (dX / dist) * Time.deltaTime * movingSpeed;
				pos.y += (dY / dist) * Time.deltaTime * movingSpeed;
			}
			// Each axis is snapped separately, so one may arrive first and the rest of the path
			// runs along the other axis.
			if ((dX > 0 && pos.x >= point.x) || (dX < 0 && pos.x <= point.x)) pos.x = point.x;
			if ((dY > 0 && pos.y >= point.y) || (dY < 0 && pos.y <= point.y)) pos.y = point.y;
			
			transform.position = pos;
			
			if (pos.x == point.x && pos.y == point.y) isMovingFrom1to2 = !isMovingFrom1to2;
		}
	}
}
