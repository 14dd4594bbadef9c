/*
 * A clickable level marker on the map. CheckState decides from saved flags and the total score
 * whether the level is unlocked, and picks the sprite. Start runs it, and SetFullScore runs it
 * again with the total from map_game_info_script. A click, while the game is unpaused and the map
 * is active, opens the matching panel in map_instruction_script; hovering enlarges the marker.
 */
using UnityEngine;

public class map_level_open_button : MonoBehaviour {
	
	public map_instruction_script instruction;
	private game_pause_script pause;
	private map_game_info_script gInf;
	
	public Sprite[] images;
	public string name;
	public string openLevelName;
	public string prevLevelName = "-";
	public string prevElseLevelName = "-";
	public int displayNameInd;
	public int displayNamePrevInd;
	public int displayNamePrevElseInd;
	public int price = 100;
	public int bestScore;
	public int scoreToUnlock;
	private int fullScore;
	public bool isLocked = true;
	public bool canBuy;
	public bool isPremium;
	private bool isSell;
	
	private bool isBig;
	
	// Use this for initialization
	void Start () {
		pause = GameObject.FindGameObjectWithTag ("pause").GetComponent<game_pause_script>();
		gInf = GameObject.FindGameObjectWithTag ("game_info_object").GetComponent<map_game_info_script>();
		CheckState ();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnMouseEnter () {
		if (!pause.enable && gInf.isActive) {
			// isBig makes the enlargement happen once per hover. OnMouseExit undoes it without
			// checking pause, so the scale always returns.
			if (!isBig) {
				isBig = true;
				Vector3 tempScale = transform.localScale;
				tempScale.x += 0.1f;
				tempScale.y += 0.1f;
				transform.localScale = tempScale;
			}
		}
	}
	
	void OnMouseExit () {
		if (isBig) {
			isBig = false;
			Vector3 tempScale = transform.localScale;
			tempScale.x -= 0.1f;
			tempScale.y -= 0.1f;
			transform.localScale = tempScale;
		}
	}
	
	void OnMouseUp () {
		if (!pause.enable && gInf.isActive) {
			// An unlocked level shows the opened panel and a locked, unbuyable one the
			// requirements panel. A buyable level shows the special panel, or the premium one when
			// isPremium is set.
			if (!isLocked) {
				instruction.ShowOpenedInsruction (displayNameInd, bestScore, openLevelName);
			} else if (!canBuy) {
				instruction.ShowCloseInsruction (displayNameInd, displayNamePrevInd, displayNamePrevElseInd, scoreToUnlock, prevLevelName, prevElseLevelName);
			} else if (!isPremium){
				instruction.ShowSpecialInsruction (this);
			} else {
				instruction.ShowPremiumInsruction (this);
			}
		}
	}
	
	public void SetCurrentImage (int index) {
		if (index < images.Length) {
			SpriteRenderer tempSr = GetComponent<SpriteRenderer>();
			tempSr.sprite = images[index];
		}
	}
	
	public void SetFullScore (int score) {
		fullScore = score;
		CheckState ();
	}
	
	public void CheckState () {
		// A level saved as "_unlocked" stays unlocked. Otherwise it opens when the total reaches
		// scoreToUnlock (not for premium levels) or it was bought, and its prerequisite is "-" or
		// either prerequisite has a best score. For example, a total of 900 with scoreToUnlock 800
		// and a scored previous level opens it. The opening is saved, so later checks skip this
		// logic.
		string key = string.Format ("{0}_unlocked", name);
		bool b = PlayerPrefs.GetInt(key, 0) == 0;
		if (!b) {
			SetCurrentImage (0);
			isLocked = false;
		} else {
			if (canBuy) {
				key = string.Format ("{0}_sell", name);
				isSell = PlayerPrefs.GetInt(key, 0) != 0;
			}
			key = string.Format ("{0}_best_score", prevLevelName);
			string key2 = string.Format ("{0}_best_score", prevElseLevelName);
			bool opened = false;
			if ((fullScore >= scoreToUnlock && !isPremium) || isSell) {
				if (prevLevelName == "-" || PlayerPrefs.GetInt (key, 0) != 0 || PlayerPrefs.GetInt (key2, 0) != 0) {
					SetCurrentImage (0);
					isLocked = false;
					opened = true;
				}
			}
			// A still-locked level shows sprite 2 if premium or 1 if buyable; otherwise it keeps
			// its current sprite.
			if (!opened) {
				if (isPremium) SetCurrentImage (2);
				else if (canBuy) SetCurrentImage (1);
			}
			if (!isLocked) {
				key = string.Format ("{0}_unlocked", name);
				PlayerPrefs.SetInt(key, 1);
			}
		}
	}
}
