/*
 * Runs an enemy that chases the hero for timeToMove seconds, then stands for timeToStay seconds
 * and fires one aimed shot partway through. After each frame's movement, UpdateMove bobs the legs
 * or restores their rest pose, depending on whether the body moved. When dead it sinks its head
 * parts and then keeps setting the gate-open flag.
 */
using UnityEngine;

public class one_eye_enemy_script : base_enemy_script {
	public Transform hero;
	public Transform leftNeg;
	public Transform rightNeg;
	public bool isMoving;
	private bool stepTrigger;
	
	
	
	private Vector3 oldPos = new Vector3 ();
	private Vector3 deltaPos = new Vector3();
	private Vector3 deltaNegPos = new Vector3();
	private float stepCounter = 3;
	
	
	public canon_wizbang_script prefabWizbang;
	
	
	public float timeToMove = 2;
	private float moveCounter;
	public float timeToStay = .5f;
	private float stayCounter;
	public float timeToAttack = .25f;
	private float attackCounter;
	
	public float speed = 2.5f;

	public float wizbangSpeed = 8;
	
	private bool die;
	private float dieCounter;
	public Transform[] headItems;
	public move_area_script area;
	
	
	void Start () {
		pause =  GameObject.FindGameObjectWithTag("pause").GetComponent<game_pause_script>();
		gInf = GameObject.FindGameObjectWithTag("game_info_object").GetComponent<game_information_script>();
		
		oldPos = this.transform.position;
		deltaPos = this.transform.position;
		
		deltaNegPos.x = this.transform.position.x-rightNeg.position.x;
		deltaNegPos.y = this.transform.position.y-rightNeg.position.y;
	}
	
	void Update () {
		if(!gInf.isGameOver && !pause.enable && !isFreeze){
			if(isAlive){
				// Chase phase: a unit step toward the hero, scaled by speed and deltaTime and
				// passed through area.GetPosition with half the collider width. The d > 0 check
				// avoids dividing by zero on top of the hero.
				if(moveCounter<timeToMove){
					moveCounter+=Time.deltaTime;
					
					Vector3 start = this.transform.position;
					Vector3 end = hero.position;
					float i = end.x-start.x;
					float j = end.y-start.y;
					float d = Mathf.Sqrt(i*i+j*j);
					if(d>0){
						j = j/d;
						i = i/d;
						start.x+=(Time.deltaTime*i)*speed;
						start.y+=(Time.deltaTime*j)*speed;
						start = area.GetPosition(this.transform.position, start, this.collider2D.bounds.size.x/2);
						this.transform.position = start;
					}
				}else{
					// Stand phase. stayCounter and attackCounter grow together, so the single shot
					// fires only when timeToAttack is below timeToStay.
					if(stayCounter<timeToStay){
						stayCounter+=Time.deltaTime;
						if(attackCounter<timeToAttack && attackCounter>-1){
							attackCounter+=Time.deltaTime;
						}else{
							
							// -1 records that this stand's shot is out, until the counters reset
							// at the end of the stand.
							if(attackCounter!=-1){
								Vector3 pos = this.transform.position;
								pos.y +=0.344f;
								pos.z = -8;
								canon_wizbang_script shot = Instantiate(prefabWizbang, pos, prefabWizbang.transform.rotation) as canon_wizbang_script;
								// 360 minus GetAngle turns its counterclockwise-from-up angle into
								// a clockwise one.
								shot.SetStartParams(pos, 360-GetAngle(), wizbangSpeed, "enemy");
								attackCounter = -1;
							}
						}
	
					}else{
						moveCounter = 0;
						stayCounter = 0;
						attackCounter = 0;
					}
				}
				
				UpdateMove();
			}else{
				UpdateDie();
			}
		}
	}
	

	/// <summary>
	/// Angle from the shot's spawn point, 0.344 above the body, to the hero, counterclockwise from
	/// up. A hero offset of (1, -1) gives atan(-1) = -45, so 180 - (-45) = 225; an offset of (-1,
	/// -1) gives 180 - 45 = 135.
	/// </summary>
	private float GetAngle(){
		float a = 0; 
		float x1 = hero.position.x;
		float y1 = hero.position.y;
		float x2 = this.transform.position.x;
		float y2 = this.transform.position.y;
		float x = x1-x2;
		float y = y1-y2-0.344f;
		
		
		if(x!=0 || y!=0){
			if(x==0){
				if(y>0){
					a = 0;
				}else{
					a = 180;
				}
			}else if(y==0){
				if(x>0){
					a = 270;
				}else{
					a = 90;
				}
			}else{
				float t = x/y;
				// atan(x/y) only spans ±90°, so the branches fix the quadrant.
				a = Mathf.Atan(t)*Mathf.Rad2Deg;
				if(x<0 && y>0) a = -a;
				else if((x<0 && y<0) || (x>0 && y<0)) a = 180-a;
				else if(x>0 && y>0) a = 360-a;
			}	
		}
		
		return a;
	}
	
	
	private float dieSpeed = 1;
	private float dieTime = 0.4f;
	/// <summary>
	/// Head parts fall about 0.4 units over dieTime. After that the gate flag is set each frame,
	/// and the object stays.
	/// </summary>
	private void UpdateDie(){
		
		if(dieCounter<dieTime){
			dieCounter+=Time.deltaTime;
			Vector3 pos = new Vector3();
			foreach(Transform item in headItems){
				pos = item.position;
				pos.y -= dieSpeed*Time.deltaTime;
				item.position = pos;
			}
			
		}else{
			gInf.isGateOpen = true;
		}
		
	}
	
	/// <summary>
	/// When the body did not move, the legs snap back to the offsets recorded in Start and
	/// stepCounter restarts at 3.
	/// </summary>
	private void UpdateMove(){
		isMoving = oldPos.x!=this.transform.position.x || oldPos.y!=this.transform.position.y;
		if(isMoving){
			if( Mathf.Abs(deltaPos.y -this.transform.position.y) > 0.1f ){
				deltaPos = this.transform.position;
			}
			
			Moving();
			oldPos = this.transform.position;
		}else{
			Vector3 v = new Vector3(rightNeg.position.x, rightNeg.position.y, rightNeg.position.z);
			
			v.y = this.transform.position.y - deltaNegPos.y;
			v.x = this.transform.position.x - deltaNegPos.x;
			rightNeg.position = v;
			v.x = this.transform.position.x + deltaNegPos.x;
			leftNeg.position = v;
			
			oldPos = this.transform.position;
			deltaPos = this.transform.position;
			stepCounter = 3;
		}
	}
	
	private void Moving(){
		float y1 = 0;
		float y2 = 0;
		
		if(stepTrigger){
			y1 = 0.01f;
			y2 = -0.01f;
		}else{
			y1 = -0.01f;
			y2 = 0.01f;
		}
		
		Vector3 v = new Vector3(rightNeg.position.x, rightNeg.position.y, rightNeg.position.z);
		v.y+=y1;
		rightNeg.position = v;
		v = new Vector3 (leftNeg.position.x, leftNeg.position.y, leftNeg.position.z);
		v.y+=y2;
		leftNeg.position = v;
		
		stepCounter++;
		// The direction flips every 6 frames, or 3 right after a stop, and each leg moves 0.01 per
		// frame.
		if(stepCounter>5){
			stepTrigger = !stepTrigger;
			stepCounter = 0;
		}
	}
	
	void OnCollisionEnter2D(Collision2D coll) {
		if(coll.gameObject.tag =="hero" && isAlive){
			gInf.StartGameOver();
		}
	}
}
