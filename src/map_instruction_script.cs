/*
 * Builds the info panel shown when a map level button is clicked. Each Show method opens the
 * frame, the cancel button and a subset of dialog_script and number_script elements, records each
 * in an is...Opened flag, and sets gInf.isActive false to block map input. CloseMainInstruction
 * then hides only the flagged elements, clears their flags and restores isActive. Show methods add
 * to whatever is open without closing anything first; isSomeOpened tells callers whether a panel
 * is up.
 */
using UnityEngine;

public class map_instruction_script : MonoBehaviour {
	private map_game_info_script gInf;
	
	public dialog_script frame;
	public map_cancel_button_script cancelButton;
	
	// main instruction
	public dialog_script mainInstruction;
	
	// opened menu
	public dialog_script displayName;
	public dialog_script bestScore;
	public number_script bestValue;
	public dialog_script stars;
	public map_ok_button_script okButton;
	
	// closed menu
	public dialog_script scoreToOpen;
	public dialog_script levelToOpen;
	public number_script scoreToOpenValue;
	public dialog_script levelToOpenName;
	public number_script buyForAntalValue;
	public dialog_script buyForAntalText;
	public map_buy_button_script buyButton;
	public dialog_script buyForAntalOnlyText;
	
	public dialog_script orText;
	public dialog_script elseLevelText;
	
	public bool isSomeOpened;
	
	// opened menu
	private bool isMainInstrOpened;
	private bool isDisplayNameOpened;
	private bool isBestScoreOpened;
	private bool isBestScoreValueOpened;
	private bool isStarsOpened;
	
	// closed menu
	private bool isOkOpened;
	private bool isScoreToOpenOpened;
	private bool isLevelToOpenOpened;
	private bool isScoreToOpenValueOpened;
	private bool isLevelToOpenNameOpened;
	private bool isBuyForAntalValueOpened;
	private bool isBuyForAntalTextOpened;
	private bool isBuyButtonOpened;
	private bool isBuyForAntalOnlyTextOpened;
	private bool isOrOpened;
	
	// Use this for initialization
	void Start () {
		// gInf must be found here before any Show or Close call, because each of them writes
		// gInf.isActive.
		gInf = GameObject.FindGameObjectWithTag ("game_info_object").GetComponent<map_game_info_script>();
		// The number displays start hidden, and Close hides them again with HideNum instead of a
		// Close call.
		bestValue.HideNum();
		scoreToOpenValue.HideNum ();
		buyForAntalValue.HideNum ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void ShowMainInstruction () {
		isSomeOpened = true;
		frame.Open(-1, false, false, -1, false);
		mainInstruction.Open (-1, false, false, -1, false);
		isMainInstrOpened = true;
		cancelButton.Open ();
		gInf.isActive = false;
	}
	/// <summary>
	/// Closes the frame and cancel button unconditionally, and every other element only if its flag
	/// says a Show method opened it, then reenables map input.
	/// </summary>
	public void CloseMainInstruction () {
		isSomeOpened = false;
		frame.Close ();
		// ShowCloseInsruction opens orText and elseLevelText together, so one flag covers both.
		if (isOrOpened) {
			orText.Close ();
			elseLevelText.Close ();
			isOrOpened = false;
		}
		if (isMainInstrOpened) {
			mainInstruction.Close ();
			isMainInstrOpened = false;
		}
		if (isDisplayNameOpened) {
			displayName.Close ();
			isDisplayNameOpened = false;
		}
		if (isBestScoreOpened) {
			bestScore.Close ();
			isBestScoreOpened = false;
		}
		if (isBestScoreValueOpened) {
			bestValue.HideNum ();
			isBestScoreValueOpened = false;
		}
		if (isStarsOpened) {
			stars.Close ();
			isStarsOpened = false;
		}
		if (isOkOpened) {
			okButton.Close ();
			isOkOpened = false;
		}
		if (isScoreToOpenOpened) {
			scoreToOpen.Close ();
			isScoreToOpenOpened = false;
		}
		if (isLevelToOpenOpened) {
			levelToOpen.Close ();
			isLevelToOpenOpened = false;
		}
		if (isScoreToOpenValueOpened) {
			scoreToOpenValue.HideNum ();
			isScoreToOpenValueOpened = false;
		}
		if (isLevelToOpenNameOpened) {
			levelToOpenName.Close ();
			isLevelToOpenNameOpened = false;
		}
		if (isBuyForAntalTextOpened) {
			buyForAntalText.Close ();
			isBuyForAntalTextOpened = false;
		}
		if (isBuyForAntalValueOpened) {
			buyForAntalValue.HideNum ();
			isBuyForAntalValueOpened = false;
		}
		if (isBuyButtonOpened) {
			buyButton.Close ();
			isBuyButtonOpened = false;
		}
		if (isBuyForAntalOnlyTextOpened) {
			buyForAntalOnlyText.Close ();
			isBuyForAntalOnlyTextOpened = false;
		}
		cancelButton.Close();
		gInf.isActive = true;
	}
	
	/// <summary>
	/// Panel for an unlocked level: its name, best score, a star rating and an OK button that
	/// carries levelToOpen for map_ok_button_script to load.
	/// </summary>
	public void ShowOpenedInsruction (int id, int score, string levelToOpen) {
		isSomeOpened = true;
		frame.Open(-1, false, false, -1, false);
		cancelButton.Open ();
		isOkOpened = true;
		okButton.Open (levelToOpen);
		isDisplayNameOpened = true;
		displayName.Open (id, false, false, -1, false);
		isBestScoreOpened = true;
		bestScore.Open (-1, false, false, -1, false);
		isBestScoreValueOpened = true;
		bestValue.SetNumber (score);
		bestValue.ShowNum ();
		// Maps the score to a stars frame index, checking the highest band first. Above 800 gives
		// 4; for example, 650 gives 3 and 150 gives 0, while 0 or below keeps 5.
		int starsInd = 5;
		if (score > 800) starsInd = 4;
		else if (score > 600) starsInd = 3;
		else if (score > 400) starsInd = 2;
		else if (score > 200) starsInd = 1;
		else if (score > 0) starsInd = 0;
		isStarsOpened = true;
		stars.Open (starsInd, false, false, -1, false);
		
		gInf.isActive = false;
	}
	
	/// <summary>
	/// Panel for a level that is locked and not for sale. score is the total needed, and the
	/// requirement is shown only while it exceeds gInf.fullScores.
	/// </summary>
	public void ShowCloseInsruction (int id, int prevId, int prevElsId, int score, string prevLvlName, string elsePrevLvlName) {
		isSomeOpened = true;
		frame.Open(-1, false, false, -1, false);
		cancelButton.Open ();
		isDisplayNameOpened = true;
		displayName.Open (id, false, false, -1, false);
		if (score > gInf.fullScores) {
			isScoreToOpenOpened = true;
			scoreToOpen.Open (-1, false, false, -1, false);
			isScoreToOpenValueOpened = true;
			scoreToOpenValue.SetNumber (score);
			scoreToOpenValue.ShowNum ();
		}
		
		// The prerequisite hint appears only if the previous level has no best score yet. If an
		// alternative level ("-" meaning none) already has a score, the hint is suppressed. If the
		// alternative is also unplayed, "or" and its name are added beside the main prerequisite.
		string key = string.Format ("{0}_best_score", prevLvlName);
		int prevSc = PlayerPrefs.GetInt(key, 0);
		if (prevSc == 0) {
			bool showPrevLevel = true;
			if (elsePrevLvlName != "-") {
				key = string.Format ("{0}_best_score", elsePrevLvlName);
				prevSc = PlayerPrefs.GetInt(key, 0);
				if (prevSc != 0) showPrevLevel = false;
				else {
					isOrOpened = true;
					orText.Open (-1, false, false, -1, false);
					elseLevelText.Open (prevElsId, false, false, -1, false);
				}
			}
			if (showPrevLevel) {
				isLevelToOpenOpened = true;
				levelToOpen.Open (-1, false, false, -1, false);
				isLevelToOpenNameOpened = true;
				levelToOpenName.Open (prevId, false, false, -1, false);
			}
		}
		
		gInf.isActive = false;
	}
	
	/// <summary>
	/// Panel for a locked level that can be bought or unlocked by score. The score requirement and
	/// price show only while the score is short and the "_sell" flag is unset, and the buy button
	/// appears only if the balance covers the price.
	/// </summary>
	public void ShowSpecialInsruction (map_level_open_button lvOpBtn) {
		isSomeOpened = true;
		frame.Open(-1, false, false, -1, false);
		cancelButton.Open ();
		isDisplayNameOpened = true;
		displayName.Open (lvOpBtn.displayNameInd, false, false, -1, false);
		string key = string.Empty;
		if (lvOpBtn.scoreToUnlock > gInf.fullScores) {
			key = string.Format ("{0}_sell", lvOpBtn.name);
			if (PlayerPrefs.GetInt (key, 0) == 0) {
				isScoreToOpenOpened = true;
				scoreToOpen.Open (-1, false, false, -1, false);
				isScoreToOpenValueOpened = true;
				scoreToOpenValue.SetNumber (lvOpBtn.scoreToUnlock);
				scoreToOpenValue.ShowNum ();
				
				isBuyForAntalValueOpened = true;
				// Places the price just below buyForAntalText. ShowPremiumInsruction moves the
				// same display level with buyForAntalOnlyText, so it is repositioned on every
				// open.
				Vector3 tmpPos = buyForAntalValue.transform.position;
				tmpPos.y = buyForAntalText.transform.position.y - 0.1f;
				buyForAntalValue.transform.position = tmpPos;
				buyForAntalValue.SetNumber (lvOpBtn.price);
				buyForAntalValue.ShowNum ();
				isBuyForAntalTextOpened = true;
				buyForAntalText.Open (-1, false, false, -1, false);
				if (gInf.GetAntal () >= lvOpBtn.price) {
					isBuyButtonOpened = true;
					buyButton.Open (lvOpBtn);
				}
			}
		}
		// Shows the previous level as a prerequisite while it has no best score; only
		// prevLevelName is checked here, not the alternative.
		key = string.Format ("{0}_best_score", lvOpBtn.prevLevelName);
		if (PlayerPrefs.GetInt(key, 0) == 0) {
			isLevelToOpenOpened = true;
			levelToOpen.Open(-1, false, false, -1, false);
			isLevelToOpenNameOpened = true;
			levelToOpenName.Open (lvOpBtn.displayNamePrevInd, false, false, -1, false);
		}
		
		gInf.isActive = false;
	}
	
	/// <summary>
	/// Premium panel: price only, with no score requirement, and the buy button only when GetAntal
	/// covers the price. Once the "_sell" flag is set, the offer is hidden.
	/// </summary>
	public void ShowPremiumInsruction (map_level_open_button lvOpBtn) {
		isSomeOpened = true;
		frame.Open(-1, false, false, -1, false);
		cancelButton.Open ();
		isDisplayNameOpened = true;
		displayName.Open (lvOpBtn.displayNameInd, false, false, -1, false);
		string key = string.Format ("{0}_sell", lvOpBtn.name);
		if (PlayerPrefs.GetInt (key, 0) == 0) {
			isBuyForAntalValueOpened = true;
			Vector3 tmpPos = buyForAntalValue.transform.position;
			tmpPos.y = buyForAntalOnlyText.transform.position.y;
			buyForAntalValue.transform.position = tmpPos;
			buyForAntalValue.SetNumber (lvOpBtn.price);
			buyForAntalValue.ShowNum ();
			isBuyForAntalOnlyTextOpened = true;
			buyForAntalOnlyText.Open (-1, false, false, -1, false);
			if (gInf.GetAntal () >= lvOpBtn.price) {
				isBuyButtonOpened = true;
				buyButton.Open (lvOpBtn);
			}
		}
		key = string.Format ("{0}_best_score", lvOpBtn.prevLevelName);
		if (PlayerPrefs.GetInt(key, 0) == 0) {
			isLevelToOpenOpened = true;
			levelToOpen.Open(-1, false, false, -1, false);
			isLevelToOpenNameOpened = true;
			levelToOpenName.Open (lvOpBtn.displayNamePrevInd, false, false, -1, false);
		}
		
		gInf.isActive = false;
	}
}
