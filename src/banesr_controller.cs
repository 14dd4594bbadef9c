/*
 * Keeps the player's saved antal balance on screen and hides banner-purchase controls according to
 * saved flags. Start loads the balance and applies the flags. The first unpaused Update shows the
 * counter, and after that the saved value is polled once a second so changes written elsewhere
 * appear. DecAntal and GetAntal serve purchase buttons such as turn_off_banners_script, which call
 * CheckBanners again after setting a flag.
 */
using UnityEngine;

public class banesr_controller : MonoBehaviour {
	public number_script antalNumber;
	private int antal;
	private game_pause_script pause;
	private bool init;
	
	public Transform allBannersLable;
	public Transform allBannersButtonLable;
	public Transform allBannersButton;
	
	public Transform middleBannersLable;
	public Transform middleBannersButtonLable;
	public Transform middleBannersButton;
	
	private float updateCounter;
	private float updateTime = 1.0f;
	// Use this for initialization
	void Start () {
		pause = GameObject.FindGameObjectWithTag ("pause").GetComponent<game_pause_script>();
		antal = PlayerPrefs.GetInt("antal_count", 0);
		CheckBanners();
	}
	
	/// <summary>
	/// A nonzero top_banner_disabled hides both groups, top and middle. Only when it is unset does
	/// middle_banner_disabled hide the middle group alone.
	/// </summary>
	public void CheckBanners () {
		string key = "top_banner_disabled";
		bool b = (PlayerPrefs.GetInt(key, 0) != 0);
		key = "middle_banner_disabled";
		bool b2 = (PlayerPrefs.GetInt(key, 0) != 0);
		if (b) {
			allBannersButton.active = false;
			allBannersButtonLable.active = false;
			allBannersLable.active = false;
			middleBannersButton.active = false;
			middleBannersButtonLable.active = false;
			middleBannersLable.active = false;
		} else if (b2) {
			middleBannersButton.active = false;
			middleBannersButtonLable.active = false;
			middleBannersLable.active = false;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (!pause.enable) {
			if (!init) {
				init = true;
				antalNumber.SetNumber (antal);
				antalNumber.ShowNum ();
			} else if (updateCounter < updateTime) {
				updateCounter += Time.deltaTime;
			} else {
				updateCounter = 0.0f;
				int a = PlayerPrefs.GetInt("antal_count", 0);
				if (a != antal) {
					antal = a;
					PlayerPrefs.SetInt("antal_count", antal);
					antalNumber.SetNumber (antal);
				}
			}
		}
	}
	
	/// <summary>
	/// Subtracts the given amount, updates the display and saves at once, so the once-a-second poll
	/// then finds the same value.
	/// </summary>
	public void DecAntal (int antalCount) {
		antal -= antalCount;
		antalNumber.SetNumber (antal);
		PlayerPrefs.SetInt("antal_count", antal);
	}
	
	public int GetAntal () {
		return antal;
	}
}
