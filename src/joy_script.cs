/*
 * Virtual joystick that moves movingObject at a fixed speed toward where the arrow points. It
 * reads touches unless the saved is_debug flag is non-zero, in which case it follows mouse drags
 * on this object. Game over or pause releases the stick and recentres the arrow.
 */
using UnityEngine;

public class joy_script : MonoBehaviour {
	
	public game_information_script gInf;
	public Transform movingObject;
	public Transform joyArrow;
	
	
	private const float minSpeed=0;
	private const float maxSpeed=2;
	private const float size=1.1f;
	
	private bool isUseMultiTouch;
	private float speed;
	
	private bool isMouseDown=false;
	private game_pause_script pause;
	
	// Use this for initialization
	void Start () {
		pause=GameObject.FindGameObjectWithTag("pause").GetComponent<game_pause_script>();
		gInf=GameObject.FindGameObjectWithTag("game_info_object").GetComponent<game_information_script>();
		isUseMultiTouch=PlayerPrefs.GetInt("is_debug", 0)==0;
	}
	
	// Update is called once per frame
	void Update () {
		if(!gInf.isGameOver && !pause.enable)
		{
			float x=0,y=0,length=0;
		speed = 0;
		if(!isUseMultiTouch)
		{
			if(isMouseDown)
			{
				Vector3 p1=transform.position;
				Vector3 p2=joyArrow.position;
				x=p2.x-p1.x;
				y=p2.y-p1.y;
				length=Mathf.Sqrt(x*x+y*y);
				speed=maxSpeed;
				if(length>0)
				{
				// Scales the offset to length size, so any drag moves the object at size times
				// maxSpeed, 2.2 units per second, whatever the drag distance.
				y=y*size/length;
				x=x*size/length;
				}
			}
		}else{
		
		Touch[] touches = Input.touches;
		// Recentres the arrow first so it returns home when no touch lands on the stick this
		// frame.
		SetBasePos();
		for(int i=0;i<Input.touchCount;i++)
		{
			
			Vector3 p = touches[i].position;
			p= Camera.main.ScreenToWorldPoint(p);
			p.z=-9;
			x=p.x-transform.position.x;
			y=p.y-transform.position.y;
			length=Mathf.Sqrt(x*x+y*y);
			// Only a touch inside the stick's radius and outside the 0.1 dead zone counts, and the
			// first such touch is the one used.
			if(length<=size && length>0.1f)
			{
				joyArrow.transform.position=p;
				speed=maxSpeed;
				if(length>0)
				{
				y=y*size/length;
				x=x*size/length;
				}
				break;
			}
			
		}
		}
		if(speed>0)
		{
			Vector3 p = movingObject.position;
		p.x+=Time.deltaTime*x*speed;
		p.y+=Time.deltaTime*y*speed;
		movingObject.position=p;
		}
		}else{
			isMouseDown=false;
			SetBasePos();
		}
		
	}

	void OnMouseDown()
	{
		if(!gInf.isGameOver && !pause.enable && !isUseMultiTouch)
		isMouseDown=true;
	}


	void OnMouseUp()
	{
		if(!gInf.isGameOver && !pause.enable &&!isUseMultiTouch)
		{
		isMouseDown=false;
		SetBasePos();
		}
	}
	
	void OnMouseOver()
	{
		// In mouse mode the arrow follows the cursor while pressed, and Update derives the
		// direction from the arrow's position.
		if(isMouseDown && !isUseMultiTouch)
		{
			Vector3 p = Input.mousePosition;
			p = Camera.main.ScreenToWorldPoint(p);
			p.z=-9;
			joyArrow.transform.position = p;
		}
		
	}

	void OnMouseExit()
	{
		if(!gInf.isGameOver && !pause.enable && !isUseMultiTouch)
		SetBasePos();
	}

	void SetBasePos()
	{
		Vector3 p=transform.position;
		p.z=-9;
		joyArrow.position=p;
	}
}
