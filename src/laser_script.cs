/*
 * Drives a laser beam that grows from the object's position along its local up direction until it
 * meets an obstacle, while the object can also patrol between two points and rotate. Each unpaused
 * frame before game over, Update moves and rotates the object, lengthens the trigger polygon by
 * STEP and redraws the line to maxLength. OnTriggerEnter2D cuts maxLength at the first obstacle
 * point and restarts the polygon, or ends the game when an active beam touches the hero.
 */
using UnityEngine;

public class laser_script : MonoBehaviour {
	public Vector2 movingPoint1 = new Vector2(0, 0);
	public Vector2 movingPoint2 = new Vector2(0, 0);
	public bool isOnClockRotated = true;
	public bool isActive = true;
	public float movingSpeed; 
	public bool isArcRotated;
	public float rotationSpeed;
	public float angl1;
	public float angl2;

	private float STEP = 0.4f;
	public float lasSpeed = 0.1f;
	private PolygonCollider2D collid;
	private LineRenderer line;

	private Vector2[] paths;
	private float length;
	private float maxLength;
	private bool isMovingFrom1to2 = true;

	private float rotateTo;
	private float rotationCounter;

	public bool isCommandMoving= false;
	private bool commandMove= false;

	private game_pause_script pause;
	private game_information_script gInf;

	// Use this for initialization
	void Start () {
		pause = GameObject.FindGameObjectWithTag ("pause").GetComponent<game_pause_script> ();
		gInf = GameObject.FindGameObjectWithTag("game_info_object").GetComponent<game_information_script>();
		length = 0;
		maxLength = 0;

		collid = GetComponent<PolygonCollider2D>();
		paths = new Vector2[4];
		UpdatePaths(); 
		collid.SetPath(0, paths);

		line = GetComponent<LineRenderer> ();
		line.SetVertexCount (2);

		rotateTo = transform.eulerAngles.z;
		// Seeding the counter with one side makes the first arc swing cover only the other side;
		// with angl1 30 and angl2 45, starting clockwise, the sweep runs between start minus 45
		// and start plus 30.
		if(isOnClockRotated)
			rotationCounter+=angl1;
		else
			rotationCounter+=angl2;

		// The beam grows by this many units per frame, not per second.
		STEP = lasSpeed;
	}
	
	// Update is called once per frame
	void Update () {
		if (!pause.enable) {
			if (!gInf.isGameOver) {
				MoveLaser();
				if ((!isCommandMoving) || (isCommandMoving && commandMove)) {RotateLaser ();}

				if (!isActive) {
					length = 0; maxLength = 0;
				} else {
					// The drawn length trails the collider by one STEP, and only a hit or
					// deactivation lowers it.
					if (maxLength<length-STEP) maxLength = length-STEP;

					length=length+STEP;
				}	
				UpdatePaths();
				collid.SetPath(0, paths);

				Vector3 linePos = new Vector3 (transform.position.x, transform.position.y , -2);
				line.SetPosition (0, linePos);

				// Makes sin and cos give the local up direction: z 0 points along +y, z 90 along
				// -x.
				float angle = 360-transform.eulerAngles.z;
				linePos = new Vector3 (transform.position.x + Mathf.Sin (angle*Mathf.Deg2Rad) * maxLength, transform.position.y + Mathf.Cos (angle*Mathf.Deg2Rad) * maxLength, -1);
				line.SetPosition (1, linePos);
			} 
		}
	}
	
	void OnTriggerEnter2D(Collider2D other) {
		if (other.gameObject.tag == "hero" && isActive) { gInf.StartGameOver ();}
		else if(other.gameObject.tag != "laser_border" && other.gameObject.tag != "ignore" && isActive)
		{
			float newMaxLength=maxLength;
			float angle = 360-transform.eulerAngles.z;
			float point = length; if(point==0)point = maxLength;
			// Scans in 0.02 steps and stops 0.02 short of the first point inside the obstacle, so
			// a hit at 1.5 cuts the beam to about 1.48; with no overlap, maxLength is kept.
			for(float l=0;l<point+STEP;l=l+0.02f)
			{
				Vector2 tp = new Vector2();
				tp.x = transform.position.x + Mathf.Sin (angle*Mathf.Deg2Rad)*l;
				tp.y = transform.position.y + Mathf.Cos (angle*Mathf.Deg2Rad)*l;

				if(other.OverlapPoint(tp)){newMaxLength=l-0.02f;break;}
			}
			maxLength=newMaxLength;
			// Shrinking the collider out of the obstacle lets it regrow and trigger again, so the
			// beam lengthens if the obstacle moves away.
			length=0;
		}
	}
	
	void UpdatePaths()
	{
		paths[0] = new Vector2(- 0.05f, 0);
		paths[1] = new Vector2(+ 0.05f, 0);
		paths[2] = new Vector2(+ 0.05f, length);
		paths[3] = new Vector2(- 0.05f, length);
	}

	private void MoveLaser()
	{
		if (movingSpeed > 0) 
		{
			Vector3 pos = transform.position;
				
			Vector2 point;
			if (isMovingFrom1to2) point = movingPoint1; else point = movingPoint2;

			float dX = point.x - transform.position.x;
			float dY = point.y - transform.position.y;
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

	private void RotateLaser()
	{
		if (rotationSpeed > 0) 
		{
			if(!isArcRotated)
			{
				// The target advances only once the transform is within one degree of it, and it
				// stays in 0 to 360 to match what eulerAngles reads back.
				if (Mathf.Abs(rotateTo-transform.eulerAngles.z)<1)
				{
					if(isOnClockRotated) 
					{
						rotateTo-=rotationSpeed*Time.deltaTime;
					}
					else rotateTo+=rotationSpeed*Time.deltaTime;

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
					// Ending a swing consumes the command, so each MoveCommand allows one swing.
					if(isCommandMoving)commandMove=false;
					isOnClockRotated=!isOnClockRotated;
					rotationCounter=0;
				}
			}

			Quaternion newRotation = Quaternion.Euler (0,0,rotateTo);
			transform.rotation=newRotation;
		}
	}

	public void MoveCommand(bool on)
	{
		isMovingFrom1to2 = !on;
		commandMove = true;
	}
}
