/*
 * Moves a ship vertically between movingPoint1 and movingPoint2 after startDelay seconds, heading
 * for movingPoint2 first, pausing delay seconds at each end and resizing its box collider with its
 * position. A collision with an object tagged hero ends the game.
 */
using UnityEngine;

public class up_down_ship_script : MonoBehaviour {
	public Vector2 movingPoint1 = new Vector2(0, 0);
	public Vector2 movingPoint2 = new Vector2(0, 0);
	public float movingSpeed;
	public float startDelay;
	public float delay; //задержка перед опусканием корабля
	private float startCounter = 0;
	private float delayCounter = 0;
	
	private BoxCollider2D collid;	
	private game_pause_script pause;
	public game_information_script gInf;
	
	private bool isMovingFrom1to2 = true;
	
	private bool isFirst = true;

	void Start()
	{
		collid = GetComponent<BoxCollider2D>();

		pause = GameObject.FindGameObjectWithTag ("pause").GetComponent<game_pause_script> ();
		gInf = GameObject.FindGameObjectWithTag("game_info_object").GetComponent<game_information_script>();
	}
	
	// Update is called once per frame
	void Update () {
		if (!pause.enable && !gInf.isGameOver) {
			if(startCounter>=startDelay)
			{
				// The first descent starts without the delay; later moves wait until delayCounter,
				// reset on each arrival, reaches delay.
				if(isFirst || delayCounter>=delay)
				{
					collid.enabled=true;
					MoveObject();
				}else delayCounter+=Time.deltaTime;
			}
			else startCounter+=Time.deltaTime;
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
			if (isMovingFrom1to2) point = movingPoint2; else point = movingPoint1;
			
			float dY = point.y - transform.position.y;
			// Only y changes, and it decreases toward movingPoint2, so the clamp below expects
			// movingPoint2 to lie below movingPoint1.
			if(isMovingFrom1to2) pos.y-=Time.deltaTime*movingSpeed;  else  pos.y+=Time.deltaTime*movingSpeed;

			if ((dY > 0 && pos.y >= point.y) || (dY < 0 && pos.y <= point.y)) pos.y = point.y;
			
			transform.position = pos;

			if(isMovingFrom1to2){
				float l=Mathf.Abs(transform.position.y-movingPoint1.y);
				float m=Mathf.Abs(movingPoint2.y-movingPoint1.y);
				// Collider height scales from 0 to 0.15 with distance from the end just left; with
				// point1.y 2, point2.y 0 and y 1, k is 0.075.
				float k=l*0.15f/m;
				if(k<0.05f)k=0;
				collid.size = new Vector2(0.15f,k);
			}else{
				float l=Mathf.Abs(transform.position.y-movingPoint2.y);
				float m=Mathf.Abs(movingPoint2.y-movingPoint1.y);
				float k=l*0.15f/m;
				if(k>0.14f)k=0.15f;
				collid.size = new Vector2(0.15f,k);
			}

			if (pos.y == point.y)
			{
				isMovingFrom1to2 = !isMovingFrom1to2; 
				delayCounter = 0;
				isFirst = false;
				// The collider stays on while waiting at movingPoint1 and off while waiting at
				// movingPoint2.
				collid.enabled = isMovingFrom1to2;
			}
		}
	}
}
