/*
 * Runs an enemy that chases the hero for timeToMove seconds, then stands for timeToStay seconds
 * and fires one aimed shot, and repeats. When dead it releases two minions and fades out. Update
 * does this only while the game is not over, paused or frozen, and after the timers it calls
 * UpdateMove, which bobs the legs or restores their rest pose.
 */
using UnityEngine;

public class bonomic_enemy_script : base_enemy_script {
	public Transform hero;
	public Transform leftNeg;
	public Transform rightNeg;
	public bool isMoving;
	private bool stepTrigger;
	
	
	
	private Vector3 oldPos = new Vector3 ();
	private Vector3 deltaPos = new Vector3();
	/// <summary>
	/// Rest offset of rightNeg from the body, taken in Start; leftNeg uses the same offset mirrored
	/// in x.
	/// </summary>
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
	
	
	public Transform[] elements;
	public bool isUseCounter;
	public open_gate_counter_script opCounter;
	public move_area_script area;
	private float transparent = 1;
	private float transSpeed = .6f;


	private bool isCobiActive;
	public minicl_enemy_script cobi1;
	public minicl_enemy_script cobi2;
	
	
	
	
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
				// Chase phase: a step toward the hero along the unit direction, scaled by speed
				// and deltaTime (speed 2.5 and a 0.02 s frame give 0.05 units), and then passed
				// through area.GetPosition.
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
					// Stand phase. Both counters grow by the same deltaTime, so the shot fires
					// only if timeToAttack is below timeToStay (0.25 and 0.5 by default).
					if(stayCounter<timeToStay){
						stayCounter+=Time.deltaTime;
						if(attackCounter<timeToAttack && attackCounter>-1){
							attackCounter+=Time.deltaTime;
						}else{
							
							// -1 marks that this stand's shot has already fired, which gives one
							// shot per cycle until the counters reset.
							if(attackCounter!=-1){
								Vector3 pos = this.transform.position;
								// The shot spawns 0.344 above the body, the same offset GetAngle
								// subtracts. 360 minus GetAngle turns its counterclockwise angle
								// into a clockwise one.
								pos.y +=0.344f;
								pos.z = -8;
								canon_wizbang_script shot = Instantiate(prefabWizbang, pos, prefabWizbang.transform.rotation) as canon_wizbang_script;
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
	/// Angle from the muzzle to the hero in degrees, counterclockwise from straight up. For a hero
	/// offset of (-1, 1), atan(-1) = -45 is negated to 45; for (1, 1) it gives 360-45 = 315. It
	/// returns 0 when the hero is exactly at the muzzle.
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
				// atan(x/y) only covers ±90°, so the branches below pick the quadrant.
				a = Mathf.Atan(t)*Mathf.Rad2Deg;
				if(x<0 && y>0) a = -a;
				else if((x<0 && y<0) || (x>0 && y<0)) a = 180-a;
				else if(x>0 && y>0) a = 360-a;
			}	
		}
		
		return a;
	}
	
	
	/// <summary>
	/// Called every frame once dead. The isCobiActive latch moves the non-null minions onto this
	/// body and starts their chase only on the first call.
	/// </summary>
	private void UpdateDie(){
		if(!isFreeze){
			
			if(!isCobiActive){
				isCobiActive = true;
				
				if(cobi1!=null){
					cobi1.transform.position = this.transform.position;
					cobi1.moveToHero = true;
				}
				if(cobi2!=null){
					cobi2.transform.position = this.transform.position;
					cobi2.moveToHero = true;
				}
			}
			
			
			// From alpha 1 the fade takes about 1/0.6 ≈ 1.7 s, and the counter is bumped just
			// before the object is destroyed.
			transparent-=Time.deltaTime*transSpeed;
			if(transparent<=0){
				if(isUseCounter){
					opCounter.Add();
				}
				DestroyObject(this.gameObject);
			}else{
				foreach(Transform item in elements){
					SpriteRenderer ren = item.GetComponent<SpriteRenderer>();
					Color color = new Color(ren.color.r, ren.color.g, ren.color.b, transparent);
					ren.color = color;
				}	
			}
			
		}
	}
	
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
	
	/// <summary>
	/// Moves the legs in opposite directions by 0.003 per frame. The direction flips after 16
	/// frames, or 13 right after a stop because the count starts at 3.
	/// </summary>
	private void Moving(){
		float y1 = 0;
		float y2 = 0;
		
		if(stepTrigger){
			y1 = 0.003f;
			y2 = -0.003f;
		}else{
			y1 = -0.003f;
			y2 = 0.003f;
		}
		
		Vector3 v = new Vector3(rightNeg.position.x, rightNeg.position.y, rightNeg.position.z);
		v.y+=y1;
		rightNeg.position = v;
		v = new Vector3 (leftNeg.position.x, leftNeg.position.y, leftNeg.position.z);
		v.y+=y2;
		leftNeg.position = v;
		
		stepCounter++;
		if(stepCounter>15){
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
