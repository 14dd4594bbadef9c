/*
 * Drives an enemy that walks toward a randomly chosen portal and, once Stop is called, stands
 * still to fire a ring of projectiles before walking on. Update steers the body, clamped by the
 * move area, and then UpdateMove animates the two leg transforms from how far the body moved this
 * frame. Stop resets the firing counters and picks the next target, so the walk and fire phases
 * alternate. While not alive, Update only runs the death animation, which lowers the head items
 * and then opens the gate. Touching the hero while alive ends the game.
 */
using UnityEngine;

public class adui_enemy_script : base_enemy_script
{
	public Transform leftNeg;
	public Transform rightNeg;
	
	public bool isMoving;
	private bool stepTrigger;
	private float stepCounter = 3;
	
	public canon_wizbang_script prefabWizbang;
	
	private Vector3 oldPos = new Vector3();
	private Vector3 deltaPos = new Vector3();
	private Vector3 deltaNegPos = new Vector3();
	
	private float attackCounter;
	public float speed = 2.5f;
	public float wizbangSpeed = 8.0f;
	private float angleFire = 0;
	public float fireTime = 0.1f;
	
	private Vector3 nextPos = new Vector3();
	private bool isMakeMove = true;
	
	public portal_enemy_script[] portals;

	private bool die = false;
	private float dieCounter = 0;
	private float dieSpeed = 1f;
	private float dieTime = 0.4f;
	public Transform[] headItems;
	
	public move_area_script area;


	void Start () {
		pause = GameObject.FindGameObjectWithTag("pause").GetComponent<game_pause_script>();
		gInf = GameObject.FindGameObjectWithTag("game_info_object").GetComponent<game_information_script>();
	
		oldPos = transform.position;
		deltaPos = transform.position;
	
		// The leg offset from the body is captured once here. UpdateMove later mirrors it in x to
		// place both legs whenever the body stands still.
		deltaNegPos.x = (transform.position.x - rightNeg.position.x);
		deltaNegPos.y = (transform.position.y - rightNeg.position.y);
		
		SetNextPos(-1);
	}
	
	/// <summary>
	/// Picks a portal position as the next target. With a real id, a roll equal to that id is
	/// bumped by one and wrapped: with 3 portals and id 2, a roll of 2 becomes 3 and then 0.
	/// </summary>
	void SetNextPos(int currentId){
		int randomValue = 0;
		if(currentId == -1){
			randomValue = Random.Range(0, portals.Length);
			if(randomValue >= portals.Length)
				randomValue = 0;
		}
		else{
			randomValue = Random.Range(0, portals.Length);
			if(randomValue == currentId)
			{
				randomValue++;
			}
			if(randomValue >= portals.Length)
				randomValue = 0;
		}
		
		nextPos = portals[randomValue].transform.position;
		// Only x and y of the target are used for steering, so this depth never reaches the
		// transform.
		nextPos.z = -6;
	}
	
	/// <summary>
	/// Switches to firing. The ring restarts at angle 0, and the next walk target is chosen now,
	/// away from this portal.
	/// </summary>
	public void Stop(int portalId){
		isMakeMove = false;
		attackCounter = 0;
		angleFire = 0;
		SetNextPos(portalId);
		
	}

	void Update () {
		if(!gInf.isGameOver && !pause.enable){
			if(isAlive){
				if(isMakeMove) {
					Vector3 curPos = transform.position;
					Vector3 destanation = nextPos;
					float dx = destanation.x - curPos.x;
					float dy = destanation.y - curPos.y;
					float dist = Mathf.Sqrt(dx*dx+dy*dy);
					
					// Steps at speed units per second along the unit direction, so speed 2.5 at 60
					// fps moves about 0.042 per frame. Movement halts once the body is within 0.1
					// of the target.
					if(dist > 0.1f){
						dy = dy / dist;
						dx = dx / dist;
						
						curPos.x += Time.deltaTime * dx * speed;
						curPos.y += Time.deltaTime * dy * speed;
						
						// area.GetPosition receives the old position, the proposed position and
						// half the collider width, and its result replaces the proposed position.
						curPos = area.GetPosition(transform.position, curPos, collider2D.bounds.size.x/2f);
						
						transform.position = curPos;
					}
				} else {
					// Every fireTime seconds a shot leaves 30 degrees further round. Twelve shots
					// at 30, 60 ... 360 degrees complete the ring, and then walking resumes.
					if(attackCounter < fireTime){
						attackCounter += Time.deltaTime;
					} else {
						angleFire+=30;
						attackCounter = 0;
						Vector3 firePos = transform.position;
						// The shot spawns 0.344 above the body's pivot, at depth -8.
						firePos.y += 0.344f;
						firePos.z = -8;
						int angle = Random.Range(0, 90);
						canon_wizbang_script newFire = Instantiate(prefabWizbang, firePos, prefabWizbang.transform.rotation) as canon_wizbang_script;
						newFire.SetStartParams(firePos, angleFire, wizbangSpeed, "enemy");
						
						if(angleFire >= 360)
							isMakeMove = true;
					}
				}
				UpdateMove();
			} else {
				UpdateDie();
			}
		}
	}
	
	/// <summary>
	/// Head items sink at dieSpeed for dieTime, which is 0.4 units with the defaults. After that,
	/// the gate flag is set again on every later frame.
	/// </summary>
	void UpdateDie(){
		if(dieCounter < dieTime){
			dieCounter += Time.deltaTime;
			
			Vector3 pos = new Vector3();
			foreach(Transform curItem in headItems){
				pos = curItem.position;
				pos.y -= dieSpeed*Time.deltaTime;
				curItem.position = pos;
			}
		} else {
			gInf.isGateOpen = true;
		}
	}

	/// <summary>
	/// Movement is detected by comparing x and y with the previous frame's position, so any
	/// displacement, including one produced by clamping, counts as moving.
	/// </summary>
	void UpdateMove(){
		isMoving = (oldPos.x != transform.position.x || oldPos.y != transform.position.y);
		if(isMoving){
			if(Mathf.Abs(deltaPos.y - transform.position.y) > 0.1f){
				deltaPos = transform.position;
			}
			
			Moving();
			oldPos = transform.position;
		}
		else {
			// When standing, both legs snap back to the rest offset captured in Start. Setting
			// stepCounter to 3 makes the next walk toggle its step after three frames instead of
			// six.
			Vector3 pos = new Vector3(rightNeg.position.x, rightNeg.position.y, rightNeg.position.z);
			pos.y = transform.position.y - deltaNegPos.y;
			pos.x = transform.position.x - deltaNegPos.x;
			rightNeg.position = pos;
			
			pos.x = transform.position.x + deltaNegPos.x;
			leftNeg.position = pos;
			
			oldPos = transform.position;
			deltaPos = transform.position;
			stepCounter = 3;
		}
	}

	/// <summary>
	/// Each moving frame nudges one leg up 0.01 and the other down 0.01. stepCounter resets once it
	/// passes 5, so the direction flips every six frames.
	/// </summary>
	void Moving(){
		float stepY1;
		float stepY2;
		if(stepTrigger){
			stepY1 = 0.01f;
			stepY2 = -0.01f;
		} else {
			stepY1 = -0.01f;
			stepY2 = 0.01f;
		}
		
		Vector3 pos = new Vector3(rightNeg.position.x, rightNeg.position.y, rightNeg.position.z);
		pos.y += stepY1;
		rightNeg.position = pos;
		
		pos = new Vector3(leftNeg.position.x, leftNeg.position.y, leftNeg.position.z);
		pos.y += stepY2;
		leftNeg.position = pos;
		
		stepCounter++;
		if(stepCounter > 5){
			stepTrigger = !stepTrigger;
			stepCounter = 0;
		}
		
	}
	
	void OnCollisionEnter2D(Collision2D coll) {
		if(coll.gameObject.tag == "hero" && isAlive){
        	gInf.StartGameOver();
    	}
	}
}
