/*
 * A button with three states, each with its own sprite: 0 not pushed, 1 right and -1 wrong. With
 * isUseControl, a hero entering asks the control object whether this id comes next and takes the
 * right or wrong state. Otherwise, with isDobleUp, each entry toggles between right and not
 * pushed. A right push can move a border or a laser, or flip a laser, and releasing it reverses
 * these. State changes go to optional state objects, before or after those moves according to
 * changeStateBeforeMoving.
 */
using UnityEngine;

public class push_button_script : MonoBehaviour {
	public Sprite notPush;
	public Sprite rightPush;
	public Sprite wrongPush;
	public push_button_control_object control;
	public int id;
	public bool isDobleUp;
	public bool isMovingBorder;
	public border_script border;
	public bool isMovingLaser;
	public bool isTurnOffLaser;
	public laser_script laser;
	public bool useStatesObj;
	public base_sp_push_button_script statesObj;
	public bool useSimpleStateObj;
	public base_push_buttons_state_script simpleStateObj;
	public bool changeStateBeforeMoving;
	public bool isUseControl = true;
	public bool onlyForeHero = true;
	public bool fixedState = true;

	private int state;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void SetNotPush() {
		SpriteRenderer sr = GetComponent<SpriteRenderer>();
		sr.sprite = notPush;
		// Only a right press moved the border and the laser, so only its release moves them back.
		bool wasRight = state == 1;
		state = 0;
		if (changeStateBeforeMoving) {
			// The states object hears nothing while the border is blocked.
			if (useStatesObj && !border.isBlocked) {
				statesObj.SetButtonState(id, state);
			}
			if (useSimpleStateObj && simpleStateObj != null)
			{
				simpleStateObj.SetButtonState(id, state);
			}
		}
		if (wasRight && isMovingBorder && !border.isBlocked) {
			border.MoveCommand(false);
		}
		if (wasRight && isMovingLaser) {
			laser.MoveCommand(false);
		}
		if (wasRight && isTurnOffLaser) {
			// A right press and its release each flip the laser, so the two restore it.
			laser.isActive = !laser.isActive;
		}
		if (!changeStateBeforeMoving) {
			if (useStatesObj && !border.isBlocked) {
				statesObj.SetButtonState(id, state);
			}
			if (useSimpleStateObj && simpleStateObj != null)
			{
				simpleStateObj.SetButtonState(id, state);
			}
		}
	}

	public void SetRightPush() {
		SpriteRenderer sr = GetComponent<SpriteRenderer>();
		sr.sprite = rightPush;
		state = 1;
		if (changeStateBeforeMoving) {
			if (useStatesObj && !border.isBlocked) {
				statesObj.SetButtonState(id, state);
			}
			if (useSimpleStateObj && simpleStateObj != null)
			{
				simpleStateObj.SetButtonState(id, state);
			}
		}
		if (isMovingBorder && !border.isBlocked) {
			border.MoveCommand(true);
		}
		if (isMovingLaser) {
			laser.MoveCommand(true);
		}
		if (isTurnOffLaser) {
			laser.isActive = !laser.isActive;
		}
		if (!changeStateBeforeMoving) {
			if (useStatesObj && !border.isBlocked) {
				statesObj.SetButtonState(id, state);
			}
			if (useSimpleStateObj && simpleStateObj != null)
			{
				simpleStateObj.SetButtonState(id, state);
			}
		}
	}

	public void SetWrongPush() {
		SpriteRenderer sr = GetComponent<SpriteRenderer>();
		sr.sprite = wrongPush;
		// A wrong push moves nothing and reports only to the simple state object, not to
		// statesObj.
		state = -1;
		if (useSimpleStateObj && simpleStateObj != null)
		{
			simpleStateObj.SetButtonState(id, state);
		}
	}

	public int GetState() {
		return state;
	}

	void OnTriggerEnter2D(Collider2D other) {
		if (isUseControl) {
			// The state != 1 test stops a right-pushed button from counting twice when the hero
			// steps on it again. Once the sequence is complete, every press is ignored.
			if (onlyForeHero && other.gameObject.tag == "hero" && !control.isComplate && state != 1) {
				if (control.Push(id)) {
					SetRightPush();
				}
				else {
					SetWrongPush();
				}
			}
		}
		else {
			if (onlyForeHero && other.gameObject.tag == "hero" && isDobleUp) {
				if (state == 0) {
					SetRightPush();
				}
				else {
					SetNotPush();
				}
			}
		}
	}

	void OnTriggerExit2D(Collider2D other) {
		if (onlyForeHero && other.gameObject.tag == "hero") {
			// Leaving resets the button only when fixedState is off or the press was wrong, so
			// right presses stay down on a fixed-state button.
			if (!fixedState || state == -1) {
				SetNotPush();
			}
		}	
	}
}
