/*
 * Animates the hero's body parts. While alive and the game is not over, it glides toward a target
 * set by MoveTo, switches once to the fire skin when the shared game info allows fire, and bobs
 * the two leg transforms whenever its position changes. StartEnd switches to the death animation:
 * for dieTime seconds the face, head and shown items sink, while the arms and legs fly to random
 * spots near the hero and spin. Start shows the items that PlayerPrefs marks as both bought and
 * enabled.
 */
using UnityEngine;

public class hero_script : MonoBehaviour {
	
	public Transform body;
	public Transform leftNeg;
	public Transform rightNeg;
	public bool isMoving;
	/// <summary>
	/// Picks which leg goes up and which goes down. Moving flips it.
	/// </summary>
	bool stepTrigger;
	
	public Transform face;
	public Transform head;
	public Transform leftArm;
	public Transform rightArm;

	bool die;
	float dieSpeed = 1;
	float dieTime = 0.3f;
	float dieCounter;
	bool isActiveFire;

	public Sprite fireFace;
	public Sprite fireLArm;
	public Sprite fireRArm;

	public Transform[] items;

	/// <summary>
	/// Position at the end of the last update, compared with the current one to detect movement.
	/// </summary>
	Vector3 oldPos = new Vector3();

	Vector3 deltaPos = new Vector3();
	
	/// <summary>
	/// Offset of the right leg from the hero's centre, taken at Start. It is used to put both legs
	/// back at rest, with the left leg mirrored in x.
	/// </summary>
	Vector3 deltaNegPos = new Vector3();

	/// <summary>
	/// Starting at 3 makes the first leg swap come after three moving frames (4, 5, 6 &gt; 5).
	/// Later swaps come every six frames.
	/// </summary>
	float stepCounter = 3;

	private Vector3 moveToPos;
	private bool forceMoving;
	/// <summary>
	/// Velocity components in units per second, computed by MoveTo.
	/// </summary>
	private float dx;
	private float dy;
	public float speed = 2;
	
	private float startTime;
	public float elementsSpeed = 1;
	public float elementsRotationSpeed = 300;
	private float elementRotation;

	private Vector3 rightArmNewPos = new Vector3();
	private float rightArmDis;

	private Vector3 leftArmNewPos = new Vector3();
	private float leftArmDis;

	private Vector3 rightNegNewPos = new Vector3();
	private float rightNegDis;

	private Vector3 leftNegNewPos = new Vector3();
	private float leftNegDis;

	public bool isBigMap;

	public float bigDistX = 4.5f;
	public float bigDistY  = 7.2f;

	private game_information_script gInf;

	void Start () {

		gInf = GameObject.FindGameObjectWithTag("game_info_object").GetComponent<game_information_script>();

		oldPos = transform.position;

		deltaPos = transform.position;
		
		deltaNegPos.x = transform.position.x - rightNeg.position.x;
		deltaNegPos.y = transform.position.y - rightNeg.position.y;

		// With the target equal to the current position, the hero does not move until MoveTo is
		// called.
		moveToPos = transform.position;

		bool buy = false;
		bool en = false;
		string key = string.Empty;
		for (int i = 1; i < 8; i++) {
			key = string.Format("hero_item_{0}_buy", i);
			buy = PlayerPrefs.GetInt(key, 0) != 0;
			key = string.Format("hero_item_{0}_enable", i);
			en = PlayerPrefs.GetInt(key, 0) != 0;
			if (buy && en) {
				// Item number i maps to items[i-1], so the array needs at least 7 entries.
				items[i-1].active = true;
			}
		}
	}
	
	// Update is called once per frame
	void Update () {

		if(!die) {

			if(!gInf.isGameOver) {
				//Move
				if(forceMoving){
					// Steps by the current velocity and then calls MoveTo again toward the same
					// target. This re-aims the velocity from the new position and ends forced
					// movement once within 0.07 units.
					Vector3 pos = transform.position;
					pos.x += Time.deltaTime * dx;
					pos.y += Time.deltaTime * dy;
					transform.position = pos;
					MoveTo(moveToPos);
				}

				// isActiveFire makes the sprite swap happen only once.
				if (gInf.canFire && !isActiveFire) {
					SetFireSkin();
				}

				UpdateMove();
			}
		} else {
			UpdateDie();
		}
	}

	private void UpdateDie() {

		// After dieTime seconds nothing moves any more, so the parts stay where they ended.
		if (dieCounter < dieTime) {
			dieCounter += Time.deltaTime;
			Vector3 pos = face.position;
			pos.y -= dieSpeed*Time.deltaTime;
			face.position = pos;
			
			pos = head.position;
			pos.y -= dieSpeed*Time.deltaTime;
			head.position = pos;

			for (int i = 0; i < items.Length; i++) {
				if (items[i].active) {
					pos = items[i].position;
					pos.y -= dieSpeed*Time.deltaTime;
					items[i].position = pos;
				}
			}
		
			// The fraction grows with time since StartEnd. Each Lerp starts from the part's
			// current position, so the part closes that fraction of the remaining gap each frame.
			// For example, with elementsSpeed 1 and a distance of 2, after 0.1 s it closes 5% of
			// the gap, and from 2 s on it snaps to the target.
			float distCovered = (Time.time - startTime) * elementsSpeed;
			elementRotation += elementsRotationSpeed*Time.deltaTime;
			if (elementRotation > 360) {
				elementRotation = elementRotation - 360;
			}
			Quaternion quart = Quaternion.Euler(0f,0f,elementRotation);

			float fracJourney = distCovered / rightArmDis;
			rightArm.position = Vector3.Lerp(rightArm.position, rightArmNewPos, fracJourney);
			rightArm.rotation = quart;
		
			fracJourney = distCovered / leftArmDis;
			leftArm.position = Vector3.Lerp(leftArm.position, leftArmNewPos, fracJourney);
			leftArm.rotation = quart;

			fracJourney = distCovered / rightNegDis;
			rightNeg.position = Vector3.Lerp(rightNeg.position, rightNegNewPos, fracJourney);
			rightNeg.rotation = quart;
			
			fracJourney = distCovered / leftNegDis;
			leftNeg.position = Vector3.Lerp(leftNeg.position, leftNegNewPos, fracJourney);
			leftNeg.rotation = quart;
		}
	}

	private void UpdateMove() {
		
		// An exact x/y comparison. Any change at all counts as moving.
		isMoving = (oldPos.x != transform.position.x || oldPos.y != transform.position.y);
		if(isMoving) {
			if(Mathf.Abs(deltaPos.y - transform.position.y) > 0.1f) {
				deltaPos = transform.position;
			}
			Moving ();
			oldPos = transform.position;
		} else {
			// At rest, both legs are placed back at their start offsets, which undoes the bobbing
			// that built up in Moving.
			Vector3 pos = new Vector3(rightNeg.position.x, rightNeg.position.y, rightNeg.position.z);
			pos.y = transform.position.y - deltaNegPos.y;
			pos.x = transform.position.x - deltaNegPos.x;
			rightNeg.position = pos;
			
			pos.x = transform.position.x + deltaNegPos.x;
			leftNeg.position = pos;
			oldPos = transform.position;
			deltaPos = transform.position;
			// Resets the step counter so the next walk starts with the short first step again.
			stepCounter = 3;
		}
	}

	/// <summary>
	/// Sets the face alpha to 1 or 0 and keeps its colour.
	/// </summary>
	private void FaceVisible(bool isShow) {
		SpriteRenderer rend= face.GetComponent<SpriteRenderer>();
		Color col;
		if (isShow) {
			col = new Color(rend.color.r, rend.color.g, rend.color.b, 1);
		} else {
			col = new Color(rend.color.r, rend.color.g, rend.color.b, 0);
		}
		rend.color = col;
	}
	
	/// <summary>
	/// Each call shifts one leg up by 0.008 and the other down by 0.008. The offsets add up while
	/// walking until UpdateMove resets the legs.
	/// </summary>
	private void Moving() {
		float y1;
		float y2;
		if (stepTrigger) {
			y1 = 0.008f;
			y2 = -0.008f;
		} else {
			y1 = -0.008f;
			y2 = 0.008f;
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

	/// <summary>
	/// Must run before UpdateDie has targets. startTime anchors the fly-out interpolation.
	/// </summary>
	public void StartEnd () {
		die = true;
		startTime = Time.time;
		CalcNewBodyElementsPositions();
	}

	public void SetFireSkin () {
		isActiveFire = true;
		SpriteRenderer render;
		render = face.gameObject.GetComponent<SpriteRenderer>();
		render.sprite = fireFace;
		render = leftArm.gameObject.GetComponent<SpriteRenderer>();
		render.sprite = fireLArm;
		render = rightArm.gameObject.GetComponent<SpriteRenderer>();
		render.sprite = fireRArm;
	}

	/// <summary>
	/// Scales the offset so the velocity has magnitude speed. For example, a target 3 units away
	/// with speed 2 gives t = 1.5 s, so dx and dy become the offset divided by 1.5. Within 0.07
	/// units the hero counts as arrived and forced movement stops.
	/// </summary>
	public void MoveTo(Vector3 pt){
		moveToPos = pt;
		Vector3 pos = transform.position;
		dx = pt.x - pos.x;
		dy = pt.y - pos.y;
		float dis = Mathf.Sqrt(dx*dx + dy*dy);
		float t = dis / speed;
		dx = dx / t;
		dy = dy / t;

		forceMoving = dis > 0.07f;
	}
	
	void OnCollisionEnter2D(Collision2D coll){
		// Running into an object tagged "fon_object" cancels the glide toward the target.
		if(coll.gameObject.tag == "fon_object"){
			forceMoving = false;
		}
	}

	/// <summary>
	/// The random box is the hero's position ±1, clipped to x from -2 to 2 (bigDistX on big maps)
	/// and y from -2.2 to 4.4 (bigDistY on big maps). For example, a hero at (1.5, 0) on a normal
	/// map gives x from 0.5 to 2 and y from -1 to 1.
	/// </summary>
	private void CalcNewBodyElementsPositions() {
		Vector3 pos = transform.position;
		float dis = 1f;
		float minX = -2f;
		float maxX = 2f;
		if (isBigMap) {
			maxX = bigDistX;
		}
		float maxY = 4.4f;
		if (isBigMap) {
			maxY = bigDistY;
		}
		float minY = -2.2f;

		if (pos.x - dis > minX) {
			minX = pos.x - dis;
		}
		
		if (pos.x + dis < maxX) {
			maxX = pos.x + dis;
		}
		
		if (pos.y + dis < maxY) {
			maxY = pos.y + dis;
		}
		
		if (pos.y - dis > minY) {
			minY = pos.y - dis;
		}

		// Multiplying by ten before Random.Range and dividing by ten after keeps the same range,
		// in world units.
		rightArmNewPos.x = Random.Range(minX*10, maxX*10)/10;
		rightArmNewPos.y = Random.Range(maxY*10, minY*10)/10;
		rightArmNewPos.z = rightArm.position.z;
		// The 2D distance at death time is the denominator for this part's fraction in UpdateDie.
		rightArmDis = Vector2.Distance(rightArm.position, rightArmNewPos);
		
		leftArmNewPos.x = Random.Range(minX*10, maxX*10)/10;
		leftArmNewPos.y = Random.Range(maxY*10, minY*10)/10;
		leftArmNewPos.z = leftArm.position.z;
		leftArmDis = Vector2.Distance(leftArm.position, leftArmNewPos);

		rightNegNewPos.x = Random.Range(minX*10, maxX*10)/10;
		rightNegNewPos.y = Random.Range(maxY*10, minY*10)/10;
		rightNegNewPos.z = rightNeg.position.z;
		rightNegDis = Vector2.Distance(rightNeg.position, rightNegNewPos);
		
		leftNegNewPos.x = Random.Range(minX*10, maxX*10)/10;
		leftNegNewPos.y = Random.Range(maxY*10, minY*10)/10;
		leftNegNewPos.z = leftNeg.position.z;
		leftNegDis = Vector2.Distance(leftNeg.position, leftNegNewPos);
	}

	/// <summary>
	/// Cancels the current glide. The next MoveTo call starts a new one.
	/// </summary>
	public void Stop() {
		forceMoving = false;
	}
}
