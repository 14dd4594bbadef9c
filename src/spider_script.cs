/*
 * An enemy that alternates hops between a random point inside its min/max box and the hero's
 * position, resting reastTime seconds between hops. Its legs bob during a hop and snap back on
 * arrival. Touching the hero while alive starts game over. Once dead, it fades all its elements
 * and then destroys itself, first adding to a gate counter if isUseCounter is set. Nothing updates
 * during game over, pause or freeze.
 */
using UnityEngine;

public class spider_script : base_enemy_script {
			
	// mehanik checkbox start
	public bool isUseCounter;
	public open_gate_counter_script opCounter;
	//mehanik count gate end

	public Transform hero;
	public Transform rightNeg;
	public Transform leftNeg;

	public Transform[] elements;

	/// <summary>
	/// Together these form the state: on position and ready means pick a new target, on position
	/// and not ready means resting, and off position means hopping.
	/// </summary>
	private bool isOnPosition = true;
	private bool isReady = true;
	public float reastTime = 0.5f;
	public float speed = 2.4f;

	Vector3 moveTo = new Vector3();
	Vector3 moveFrom = new Vector3();
	private bool moveToHero;
	private float distance;
	private float startTime;


	private int step = 3;
	private int stepsCount = 5;
	bool stepTrigger;

	Vector3 deltaRightNegPos;

	private float transparent = 1f;
	private float transSpeed = 0.6f;

	public float minX = -2.1f;
	public float maxX = 2.1f;
	public float minY = -2.1f;
	public float maxY = 4.1f;
	
	void Start () {
		
		pause = GameObject.FindGameObjectWithTag("pause").GetComponent<game_pause_script>();
		gInf = GameObject.FindGameObjectWithTag("game_info_object").GetComponent<game_information_script>();
		
		deltaRightNegPos.x = transform.position.x - rightNeg.position.x;
		deltaRightNegPos.y = transform.position.y - rightNeg.position.y;
	}
	
	// Update is called once per frame
	void Update () {
		
		if(!gInf.isGameOver && !pause.enable && !isFreeze){
			if(isAlive){
				if (isOnPosition) {
					if (isReady) {
						moveFrom = transform.position;
						if (!moveToHero) {
							moveTo = GetNewPosition();
						} else {
							moveTo = hero.position;
							// If the hero lies outside the box, a random point is used instead.
							// moveToHero still flips, so the next hop is random as well.
							if (moveTo.x < minX || moveTo.x > maxX || moveTo.y < minY || moveTo.y > maxY) {
								moveTo = GetNewPosition();
							}
						}

						moveToHero = !moveToHero;
						
						// GetNewPosition returns a Vector2, so z is copied here to keep the spider
						// on its own depth.
						moveTo.z = moveFrom.z;
						
						distance = Vector3.Distance(moveFrom, moveTo);
						
						startTime = Time.time;
						isOnPosition = false;
					} else if ((Time.time - startTime) >= reastTime){
						isReady = true;
					}
				} else {
					// Linear motion at speed units per second from the hop's start. For example,
					// 2.4 units at speed 2.4 takes 1 s. Lerp clamps the fraction at 1.
					float distCovered = (Time.time - startTime) * speed;
					float fracJourney = distCovered / distance;
					Vector3 newPos = Vector3.Lerp (moveFrom, moveTo, fracJourney);
					transform.position = newPos;
					MovingAnimation();
					// Arrival needs both axes within 0.07. Resetting startTime here makes the rest
					// time count from arrival.
					if (Mathf.Abs(newPos.x - moveTo.x) < 0.07f && Mathf.Abs(newPos.y - moveTo.y) < 0.07f) {
						isOnPosition = true;
						isReady = false;
						startTime = Time.time;
						StopAnimation();
					}
				}
			} else {
				Die();
			}
		}
	}
	
	private void Die() {
		// At transSpeed 0.6, alpha falls from 1 to 0 in about 1.67 s.
		transparent -= Time.deltaTime * transSpeed;
		if (transparent <= 0) {
			//mehanik count gate
			if (isUseCounter) {
				opCounter.Add();
			}
			//mehanik count gate end
			DestroyObject(gameObject);
		} else {
			foreach (Transform item in elements) {
				SpriteRenderer sprRender = item.GetComponent<SpriteRenderer>();
				Color col = new Color(sprRender.color.r, sprRender.color.g, sprRender.color.b, transparent);
				sprRender.color = col; 
			}
		}
		
	}

	private Vector2 GetNewPosition () {
		Vector2 result = new Vector2 {
			x = Random.Range(minX, maxX),
			y = Random.Range(minY, maxY)
		};
		return result;
	}

	void OnCollisionEnter2D(Collision2D coll){
		
		if(isAlive && coll.gameObject.tag == "hero"){
			gInf.StartGameOver();
		}
	}
	
	private void MovingAnimation(){
		float y1;
		float y2;
		if (stepTrigger) {
			y1  = 0.02f;
			y2 = -0.02f;
		} else {
			y1  = -0.02f;
			y2 = 0.02f;
		}
		Vector3 pos = new Vector3(rightNeg.position.x, rightNeg.position.y, rightNeg.position.z);
		pos.y += y1;
		rightNeg.position = pos;
		
		pos = new Vector3(leftNeg.position.x, leftNeg.position.y, leftNeg.position.z);
		pos.y += y2;
		leftNeg.position = pos;
		
		step ++;
		
		// With stepsCount 5, the legs swap direction every six frames after a first run of three.
		if (step > stepsCount) {
			stepTrigger = !stepTrigger;
			step = 0;
		}


	}

	/// <summary>
	/// Puts the right leg back at its start offset and mirrors the left one in x at the same
	/// height.
	/// </summary>
	private void StopAnimation() {

		Vector3 pos = new Vector3(rightNeg.position.x, rightNeg.position.y, rightNeg.position.z);
		pos.y = transform.position.y - deltaRightNegPos.y;
		pos.x = transform.position.x - deltaRightNegPos.x;
		rightNeg.position = pos;
		
		pos.x = transform.position.x + deltaRightNegPos.x;
		leftNeg.position = pos;
	}
}
