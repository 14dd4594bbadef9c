/*
 * Purchase button that disables banners. isEnable tracks each frame whether the balance in
 * banesr_controller covers price. A click then deducts price, sets up to two PlayerPrefs flags
 * named by turnOffParam1 and turnOffParam2 ("-" skips one) and makes the controller re-apply
 * banner visibility. CheckBanners reads top_banner_disabled and middle_banner_disabled, so those
 * are the flag names that take effect.
 */
using UnityEngine;

public class turn_off_banners_script : MonoBehaviour {
	private const float scaleSpeed = 4.0f;
	
	public int price;
	private banesr_controller gInf;
	private game_pause_script pause;
	
	public float maxSize = 1.0f;
	
	public string turnOffParam1 = "-";
	public string turnOffParam2 = "-";
	
	private float timeOutCounter;
	private float currentScale;
	private bool isScaleUp = true;
	
	private bool isEnable;
	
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
		gInf = GameObject.FindGameObjectWithTag ("game_info_object").GetComponent<banesr_controller>();
		isEnable = gInf.GetAntal () >= price;
	}
	
	// Update is called once per frame
	void Update () {
		// Rechecked every frame because other buttons or the controller's poll can change the
		// balance.
		isEnable = gInf.GetAntal () >= price;
	}
	
	void OnMouseUp () {
		if (isEnable && !pause.enable) {
			gInf.DecAntal (price);
			if (turnOffParam1 != "-") {
				PlayerPrefs.SetInt(turnOffParam1, 1);
			} 
			if (turnOffParam2 != "-") {
				PlayerPrefs.SetInt(turnOffParam2, 1);
			}
			gInf.CheckBanners ();
		}
	}
	
	void OnMouseEnter () {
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
