/*
 * Runs an enemy that walks to random points and, while stopped, swells and shrinks the orbit
 * radius of its linked circling hazards instead of firing. The stop phase sweeps angleFire from 0
 * to 360 and maps it to a radius. Reaching 360 picks a new point and drops the radius back to
 * minR. When dead it removes every hazard, sinks its head parts and then sets the gate-open flag.
 */
using UnityEngine;

public class lori_enemy_script : base_enemy_script {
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
	
	public float angleFire;
	
	private bool die;
	private float dieCounter;
	public Transform[] headItems;
	public move_area_script area;
	
	public death_arr_script[] ships;
	
	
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
					if(attackCounter<fireTime){
						attackCounter+=Time.deltaTime;
					}else{
	
						// The sweep grows by 50 times the current frame's deltaTime, and only on
						// frames where fireTime has elapsed.
						angleFire+=50*Time.deltaTime;
						
						attackCounter = 0;
						
						// p rises from 0 to 1 over the first half of the sweep and falls back to 0
						// by 360. With minR 1.5 and maxR 2.5, angle 90 or 270 gives p 0.5 and a
						// radius of 2.0.
						float p = 1;
						if(angleFire<=180){
							p = angleFire/180;

						}else{
							p = (360-angleFire)/180;
						}
						SetRadius( (maxR-minR)*p+minR );
						
						
						
						// The last step can overshoot 360, which makes p slightly negative, so the
						// radius is set back to exactly minR here.
						if(angleFire>=360){
							SetNextPos();
							isMakeMove = true;
							
							SetRadius(minR);
						}
						
					}
				}
				
				UpdateMove();
			}else{
				UpdateDie();
			}
		}
	}
	
	public float minR = 1.5f;
	public float maxR = 2.5f;
	
	private float dieSpeed = 1;
	private float dieTime = 0.3f;
	private void UpdateDie(){
		
		if(!isFreeze){
			
			if(dieCounter<dieTime){
				// dieCounter is exactly 0 only on the first death frame, so the hazards are
				// deactivated once.
				if(dieCounter==0){
					DestroyShips();
				}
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
	}
	
	/// <summary>
	/// Calls Deactivate on each entry, so every slot of ships must be assigned.
	/// </summary>
	private void DestroyShips(){
		for(int i=0; i<ships.Length; i++){
			ships[i].Deactivate();
		}
	}
	
	/// <summary>
	/// Gives every hazard the same radius, so they all share one circle.
	/// </summary>
	private void SetRadius(float value){
		for(int i=0; i<ships.Length; i++){
			ships[i].radius = value;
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
