/*
 * Runs a small enemy that waits until it is hurt or the hero comes within reactionDist, then
 * chases the hero while bobbing its legs. Another script can also start the chase by setting
 * moveToHero. When dead it fades its sprites, optionally reports to a gate counter and destroys
 * itself.
 */
using UnityEngine;

public class minicl_enemy_script : base_enemy_script {
	public Transform hero;
	public Transform rightNeg;
	public Transform leftNeg;
	public Transform[] elements;

	private int baseHealth;
	
	public bool moveToHero;
	public float reactionDist = 2;
	public float speed = 1.9f;
	private bool stepTrigger;
	private Vector3 deltaRightNegPos;
	private int step = 3;
	private int stepsCount = 4;
	
	public bool isUseCounter;
	public open_gate_counter_script opCounter;
	
	private float transparent = 1;
	private float transSpeed = .6f;
	
	public move_area_script area;
	
	
	void Start () {
		pause =  GameObject.FindGameObjectWithTag("pause").GetComponent<game_pause_script>();
		gInf = GameObject.FindGameObjectWithTag("game_info_object").GetComponent<game_information_script>();

		deltaRightNegPos.x = this.transform.position.x-rightNeg.position.x;
		deltaRightNegPos.y = this.transform.position.y-rightNeg.position.y;
		
		// Health at spawn. Any later difference counts as a hit and starts the chase.
		baseHealth = health;
	}
	
	private float GetDistance(){
		Vector2 heroPos = hero.position;
		Vector2 myPos = this.transform.position;
		return Mathf.Abs( Vector2.Distance(heroPos, myPos));
	}
	
	void Update () {
		if(!gInf.isGameOver && !pause.enable && !isFreeze){
			if(isAlive){
				if(!moveToHero){
					// Nothing here clears moveToHero, so once started the chase lasts for the rest
					// of its life.
					if(baseHealth!=health || GetDistance()<=reactionDist){
						moveToHero = true;
					}
				}
				
				if(moveToHero){
					// The legs animate on every chasing frame, even when d is 0 and no step is
					// taken.
					MovingAnimation();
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
				}
			}else{
				Die();
			}
		}
	}
	
	/// <summary>
	/// From full alpha the fade lasts about 1.7 s, and each element must carry a SpriteRenderer.
	/// </summary>
	private void Die(){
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
	
	private Vector2 GetNewPosition(){
		Vector2 newPos = new Vector2(); 
		Vector2 pos1 = this.transform.position;
		Vector2 pos2 = hero.position;
		float centerPosX =  (pos1.x+pos2.x)/2;
		float centerPosY =  (pos1.y+pos2.y)/2;
		
		newPos.x = Random.Range((centerPosX-2)*10, (centerPosX+2)*10)/10f;
		if(newPos.x>2.1f){
			newPos.x = 2.1f;
		}
		if(newPos.x<2.1f){
			newPos.x = 2.1f;
		}
		
		
		if(newPos.y>4.1f){
			newPos.y = 4.1f;
		}
		if(newPos.y<-2.1f){
			newPos.y = -2.1f;
		} 
		
		newPos.y = Random.Range((centerPosY-2)*10, (centerPosY+2)*10)/10f;
		return newPos;
	}
	
	void OnCollisionEnter2D(Collision2D coll) {
		if(isAlive && coll.gameObject.tag =="hero"){
			gInf.StartGameOver();
		}
	}
	
	
	private void MovingAnimation(){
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
		
		step++;
		// step starts at 3, so the first half-cycle lasts 2 frames and later ones last 5.
		if(step>stepsCount){
			stepTrigger = !stepTrigger;
			step = 0;
		}
	}
}
