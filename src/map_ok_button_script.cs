/*
 * OK button of the opened-level panel. Open and Close drive a small state machine in Update. After
 * an optional delay the button grows past maxSize and settles back to it, and on closing it grows
 * briefly then shrinks to zero. Clicking saves the camera position for map_script to restore,
 * closes the panel and asks the screensaver to load the stored level name.
 */
using UnityEngine;

public class map_ok_button_script : MonoBehaviour {
	private const float scaleSpeed = 4.0f;
	
	public map_instruction_script instruction;
	
	public bool isAnimate = true;
	public float maxSize = 1.0f;
	public float timeOutBeforeAnimate;
	
	public Transform camera;
	
	private game_pause_script pause;
	private screensaver_script ssObject;
	
	private float timeOutCounter;
	private float currentScale;
	private bool isScaleUp = true;
	private string levelName;
	
	private enum buttonState {
		bsNone,
		bsBeforeOpening,
		bsOpening,
		bsOpen,
		bsHiding,
		bsHide
	}
	private buttonState state;
	
	// Use this for initialization
	void Start () {
		pause = GameObject.FindGameObjectWithTag ("pause").GetComponent<game_pause_script>();
		ssObject = GameObject.FindGameObjectWithTag ("screensaver").GetComponent<screensaver_script>();
		// With isAnimate set, the button starts at zero scale and waits for Open; without it,
		// Update never animates the button.
		if (isAnimate) {
			Vector3 tempScale = new Vector3 (0.0f, 0.0f, 1.0f);
			transform.localScale = tempScale;
			
			state = buttonState.bsNone;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (isAnimate && state != buttonState.bsNone && !pause.enable) {
			// The delay counts only in bsBeforeOpening, and Open resets it, so every opening waits
			// timeOutBeforeAnimate again.
			if (timeOutCounter < timeOutBeforeAnimate && state == buttonState.bsBeforeOpening) {
				timeOutCounter += Time.deltaTime;
			} else if (state == buttonState.bsBeforeOpening) state = buttonState.bsOpening;
			
			// At scaleSpeed 4 and maxSize 1, growing from 0 past 1.2 takes about 0.3 s and
			// settling back to 1 about 0.05 s. The final scale is clamped to exactly maxSize.
			if (state == buttonState.bsOpening) {
				if (isScaleUp) {
					currentScale += Time.deltaTime * scaleSpeed;
					Vector3 tempScale = new Vector3(currentScale, currentScale, 1.0f);
					transform.localScale = tempScale;
					if (currentScale > maxSize + 0.2f) {
						isScaleUp = false;
					}
				} else {
					currentScale -= Time.deltaTime * scaleSpeed;
					if (currentScale <= maxSize) {
						state = buttonState.bsOpen;
						currentScale = maxSize;
						isScaleUp = true;
					}
					Vector3 tempScale = new Vector3(currentScale, currentScale, 1.0f);
					transform.localScale = tempScale;
				}
			} else if (state == buttonState.bsHiding) {
				if (isScaleUp) {
					currentScale += Time.deltaTime * scaleSpeed;
					Vector3 tempScale = new Vector3(currentScale, currentScale, 1.0f);
					transform.localScale = tempScale;
					if (currentScale > maxSize + 0.2f) {
						isScaleUp = false;
					}
				} else {
					currentScale -= Time.deltaTime * scaleSpeed;
					if (currentScale <= 0.0f) {
						currentScale = 0.0f;
						state = buttonState.bsHide;
					}
					Vector3 tempScale = new Vector3(currentScale, currentScale, 1.0f);
					transform.localScale = tempScale;
				}
			}
		}
	}
	
	void OnMouseUp () {
		if (!pause.enable) {
			// The position is saved before the level loads, so map_script.Start can move the
			// camera back there on return.
			PlayerPrefs.SetFloat("camera_x", camera.transform.position.x);
			PlayerPrefs.SetFloat("camera_y", camera.transform.position.y);
			instruction.CloseMainInstruction ();
			ssObject.Open (levelName, -1);
		}
	}
	
	public void Open (string openLevel) {
		state = buttonState.bsBeforeOpening;
		timeOutCounter = 0;
		isScaleUp = true;
		levelName = openLevel;
	}
	
	public void Close () {
		state = buttonState.bsHiding;
		isScaleUp = true;
	}
	
	void OnMouseEnter () {
		// Hover is ignored while Update is animating the scale, since the animation would
		// overwrite the change.
		if (!pause.enable && state != buttonState.bsHiding && state != buttonState.bsOpening) {
			Vector3 tempScale = transform.localScale;
			tempScale.x += 0.1f;
			tempScale.y += 0.1f;
			transform.localScale = tempScale;
		}
	}
	
	void OnMouseExit () {
		if (!pause.enable && state != buttonState.bsHiding && state != buttonState.bsOpening) {
			Vector3 tempScale = transform.localScale;
			tempScale.x -= 0.1f;
			tempScale.y -= 0.1f;
			transform.localScale = tempScale;
		}
	}
}
