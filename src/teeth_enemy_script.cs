/*
 * An enemy that cycles through phases. For timeToMove seconds it chases the hero at speed, with
 * each step passed through the move area. It then stays for timeToStay seconds, and after
 * timeToAttack of that it fires four projectiles 90 degrees apart from a random base angle. After
 * that the counters reset and the cycle repeats. Its legs bob like the hero's while it moves, and
 * touching the hero while alive starts game over. Once dead, its head items sink for dieTime
 * seconds, after which it sets the gate-open flag every frame.
 */
using UnityEngine;

public class teeth_enemy_script : base_enemy_script {
		
	public Transform hero;
	public Transform leftNeg;
	public Transform rightNeg;
	public bool isMoving;
	bool stepTrigger;

	public canon_wizbang_script prefabWizbang;

	public float timeToMove = 2;
	public float timeToStay = 0.5f;
	public float timeToAttack = 0.25f;
	public float speed = 2.5f;
	public float wizbangSpeed = 8;

	private float moveCounter;
	private float stayCounter;
	/// <summary>
	/// Counts up to timeToAttack. -1 marks that this cycle's volley has already been fired.
	/// </summary>
	private float attackCounter;

	Vector3 oldPos = new Vector3();
	
	Vector3 deltaPos = new Vector3();
	
	Vector3 deltaNegPos = new Vector3();
	
	float stepCounter = 3;

	bool die;
	float dieSpeed = 1;
	float dieTime = 0.4f;
	float dieCounter;
	public Transform[] headItems;

	public move_area_script area;
	
	void Start () {

		pause = GameObject.FindGameObjectWithTag("pause").GetComponent<game_pause_script>();
		gInf = GameObject.FindGameObjectWithTag("game_info_object").GetComponent<game_information_script>();

		oldPos = transform.position;
		
		deltaPos = transform.position;
		
		deltaNegPos.x = transform.position.x - rightNeg.position.x;
		deltaNegPos.y = transform.position.y - rightNeg.position.y;
	}
	
	// Update is called once per frame
	void Update () {
		
		if(!gInf.isGameOver && !pause.enable && !isFreeze){
			if(isAlive){
				// The phase is picked by which counter is still below its limit: move, then stay,
				// then reset.
				if (moveCounter < timeToMove) {
					moveCounter += Time.deltaTime;

					Vector3 myPos = transform.position;
					Vector3 heroPos = hero.position;
					float dx = heroPos.x - myPos.x;
					float dy = heroPos.y - myPos.y;
					float dis = Mathf.Sqrt(dx*dx + dy*dy);
					
					// Skipped when exactly on the hero, which avoids dividing by zero.
					if (dis > 0) {
						dy = dy/dis;
						dx = dx/dis;

						myPos.x += Time.deltaTime*dx*speed;
						myPos.y += Time.deltaTime*dy*speed;

						// The move area gets the old position, the wanted position and half the
						// collider width, and its returned position is used.
						myPos = area.GetPosition(transform.position, myPos, collider2D.bounds.size.x/2);
						transform.position = myPos;
					}

				} else if (stayCounter < timeToStay) {
					stayCounter += Time.deltaTime;

					// The first branch counts the delay. The second fires once and sets -1, so
					// neither branch runs again until the reset.
					if (attackCounter < timeToAttack  && attackCounter > -1) {
						attackCounter += Time.deltaTime;

					} else if (attackCounter != -1) {
						Vector3 sposition = transform.position;
						// Projectiles spawn 0.344 units above the centre at z -8.
						sposition.y += 0.344f;
						sposition.z = -8;

						// The integer Random.Range returns 0 to 89. A base of 30, for example,
						// gives shots at 30, 120, 210 and 300.
						int angle = Random.Range(0, 90);
						canon_wizbang_script wiz = Instantiate(prefabWizbang, sposition, prefabWizbang.transform.rotation) as canon_wizbang_script;
						wiz.SetStartParams(sposition, angle, wizbangSpeed, "enemy");

						wiz = Instantiate(prefabWizbang, sposition, prefabWizbang.transform.rotation) as canon_wizbang_script;
						wiz.SetStartParams(sposition, angle + 90, wizbangSpeed, "enemy");

						wiz = Instantiate(prefabWizbang, sposition, prefabWizbang.transform.rotation) as canon_wizbang_script;
						wiz.SetStartParams(sposition, angle + 180, wizbangSpeed, "enemy");

						wiz = Instantiate(prefabWizbang, sposition, prefabWizbang.transform.rotation) as canon_wizbang_script;
						wiz.SetStartParams(sposition, angle + 270, wizbangSpeed, "enemy");


						attackCounter = -1;
					}
				} else {
					// The reset happens on the frame after staying ends, so one cycle lasts
					// timeToMove plus timeToStay plus a frame.
					moveCounter = 0;
					stayCounter = 0;
					attackCounter = 0;
				}

				UpdateMove();

			} else {
				UpdateDie();

			}
		}
	}

	/// <summary>
	/// Angle toward the hero from the point 0.344 above the centre: 0 is straight up, 90 left, 180
	/// down and 270 right. For example, dx = -1 and dy = 1 gives atan(-1) = -45, negated to 45, and
	/// dx = 1 and dy = 1 gives 360 - 45 = 315.
	/// </summary>
	float GetAngle () {

		float angle = 0;

		float dx = hero.position.x - transform.position.x;
		float dy = hero.position.y - transform.position.y - 0.344f;

		if(dx != 0 || dy != 0){
	
			if (dx == 0) {
				if (dy > 0) {
					angle = 0;
				} else {
					angle = 180;
				}
			} else if (dy == 0) {
				if (dx > 0) {
					angle = 270;
				} else {
					angle = 90;
				}
			} else {
				float at = dx/dy;
				angle = Mathf.Atan(at)*Mathf.Rad2Deg;
				if (dx < 0 && dy > 0) {
					angle = -angle;
				} else if (dx < 0 && dy < 0 || dx > 0 && dy < 0) {
					angle = 180 - angle;
				} else if (dx > 0 && dy > 0) {
					angle = 360 - angle;
				}
			}

		}
		return angle;
	}

	private void UpdateDie() {

		if (dieCounter < dieTime) {
			dieCounter += Time.deltaTime;

			Vector3 pos = new Vector3();
			foreach (Transform item in headItems) {

				pos = item.position;
				pos.y -= dieSpeed*Time.deltaTime;
				item.position = pos;
			}
		} else {
			// Reached on every frame after the sinking ends, so the flag is written repeatedly.
			gInf.isGateOpen = true;
		}
	}
	
	/// <summary>
	/// The same walk and rest logic as the hero. Legs bob while the position changes and snap back
	/// to their start offsets when it does not.
	/// </summary>
	private void UpdateMove(){		
		isMoving = (oldPos.x != transform.position.x || oldPos.y != transform.position.y);
		if(isMoving){
			if(Mathf.Abs(deltaPos.y - transform.position.y) > 0.1f){
				deltaPos = transform.position;
			}
			Moving ();
			oldPos = transform.position;
		} else {
			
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
	/// Each call moves one leg 0.01 up and the other 0.01 down. The direction flips every six calls
	/// after a first run of three.
	/// </summary>
	private void Moving(){
		float y1;
		float y2;
		if (stepTrigger) {
			y1 = 0.01f;
			y2 = -0.01f;
		} else {
			y1 = -0.01f;
			y2 = 0.01f;
		}
		Vector3 pos = new Vector3(rightNeg.position.x, rightNeg.position.y, rightNeg.position.z);
		pos.y += y1;
		rightNeg.position = pos;
		
		pos = new Vector3(leftNeg.position.x, leftNeg.position.y, leftNeg.position.z);
		pos.y += y2;
		leftNeg.position = pos;
		
		stepCounter ++;
		
		if (stepCounter > 5) {
			stepTrigger = !stepTrigger;
			stepCounter = 0;
		}
	}
	
	void OnCollisionEnter2D(Collision2D coll){	
		if(coll.gameObject.tag == "hero" && isAlive){
			gInf.StartGameOver();
		} 
	}
}
