/*
 * Runs an enemy that walks to a random point and stops there to fire a ring of shots one at a
 * time, then picks a new point. When dead it sinks its head parts and then keeps setting the
 * gate-open flag. Leg bobbing follows the same position-change test as the other walkers, with
 * larger, quicker steps.
 */
using UnityEngine;

public class brod_enemy_script : base_enemy_script {
	public Transform leftNeg;
	public Transform rightNeg;
	public bool isMoving;
	private bool stepTrigger;
	
	
	private Vector3 oldPos = new Vector3 ();
	private Vector3 deltaPos = new Vector3();
	private Vector3 deltaNegPos = new Vector3();
	private float stepCounter = 3;
	
	
	public canon_wizbang_script prefabWizbang;
	
	public float fireTime = 0.1f;
	private float attackCounter;
	
	public float speed = 2.5f;

	public float wizbangSpeed = 8;
	
	private float angleFire;
	
	private bool die;
	private float dieCounter;
	public Transform[] headItems;
	public move_area_script area;
	
	private Vector3 nextPos = new Vector3();
	private bool isMakeMove = true;
	
	void Start () {
		pause =  GameObject.FindGameObjectWithTag("pause").GetComponent<game_pause_script>();
		gInf = GameObject.FindGameObjectWithTag("game_info_object").GetComponent<game_information_script>();
		
		oldPos = this.transform.position;
		deltaPos = this.transform.position;
		
		deltaNegPos.x = this.transform.position.x-rightNeg.position.x;
		deltaNegPos.y = this.transform.position.y-rightNeg.position.y;
		
		SetNextPos();
	}
	
	/// <summary>
	/// x is a float in [-2, 4.5). y uses the int overload, so it is a whole number from -2 to 5 and
	/// never 6.
	/// </summary>
	void SetNextPos(){
		nextPos.x = Random.Range(-2f, 4.5f);
		nextPos.y = Random.Range(-2, 6);
		nextPos.z = -6;
	}
	
	
	void Update () {
		if(!gInf.isGameOver && !pause.enable && !isFreeze){
			if(isAlive){
				if(isMakeMove){
					Vector3 start = this.transform.position;
					Vector3 end = nextPos;
					float i = end.x-start.x;
					float j = end.y-start.y;
					float d = Mathf.Sqrt(i*i+j*j);
					// Arrival means being within 0.5 units of the target. Reaching it zeroes the
					// ring's timer and angle, so each ring starts fresh.
					if(d>0.5f){
						j = j/d;
						i = i/d;
						start.x+=(Time.deltaTime*i)*speed;
						start.y+=(Time.deltaTime*j)*speed;
						start = area.GetPosition(this.transform.position, start, this.collider2D.bounds.size.x/2);
						this.transform.position = start;
					}else{
						isMakeMove = false;
						attackCounter = 0;
						angleFire = 0;
					}
					
					
				}else{
					// Each time fireTime elapses, the angle grows by 30 and one shot leaves. A
					// ring is therefore 12 shots at 30, 60, ... 360, about 1.2 s with the 0.1
					// default, before the enemy moves again.
					if(attackCounter<fireTime){
						attackCounter+=Time.deltaTime;
					}else{
						angleFire+=30;
						attackCounter = 0;
						Vector3 pos = this.transform.position;
						pos.y +=0.344f;
						pos.z = -8;
						int rand = Random.Range(0, 90);
						canon_wizbang_script shot = Instantiate(prefabWizbang, pos, prefabWizbang.transform.rotation) as canon_wizbang_script;
						shot.SetStartParams(pos, angleFire, wizbangSpeed, "enemy");
						
						if(angleFire>=360){
							SetNextPos();
							isMakeMove = true;
						}
					}
					
				}
				
				UpdateMove();
			}else{
				UpdateDie();
			}
		}
	}
	
	
	private float dieSpeed = 1;
	private float dieTime = 0.4f;
	/// <summary>
	/// Head parts sink at dieSpeed units per second for dieTime seconds, about 0.4 units. After
	/// that the gate flag is set on every frame, and the body is not destroyed here.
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
		// The direction flips after 6 frames, or 3 right after a stop, and each leg moves 0.01 per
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
