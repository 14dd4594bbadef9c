/*
 * Sets up the level map. It plays or stops the music from the sound setting, totals the best
 * scores of all level buttons, hands that total to each of them and loads the antal balance. The
 * first unpaused Update shows the main instruction on the first visit, or else enables map input
 * through isActive, then shows the totals; afterwards the balance is reread once a second.
 * isActive is the gate the map buttons and dragging check, and map_instruction_script clears it
 * and sets it again.
 */
using UnityEngine;

public class map_game_info_script : MonoBehaviour {
	public bool isActive;
	public bool showFullScore = true;
	
	private bool init;
	
	private game_pause_script pause;
	public map_instruction_script instruction;
	
	private bool showMainInstraction;
	
	private float updateCounter;
	private float updateTime = 1.0f;
	
	public int fullScores;
	public map_level_open_button[] levels;
	public number_script fullScoreOb;
	public number_script antalCountOb;
	private int antal;
	
	public AudioSource music;
	// Use this for initialization
	void Start () {
		pause = GameObject.FindGameObjectWithTag ("pause").GetComponent<game_pause_script>();
		
		string key = "sound_enable";
		bool b = (PlayerPrefs.GetInt(key, 0) != 0);
		
		if (b) music.audio.Play ();
		else music.audio.Stop ();
		
		// The flag is written right after it is read, so the instruction appears only on the first
		// run that reaches this point.
		showMainInstraction = PlayerPrefs.GetInt("show_instraction)", 0) == 0;
		PlayerPrefs.SetInt("show_instraction)", 1);
		
		fullScores = 0;
		for (int i = 0; i < levels.Length; i ++) {
			key = string.Format("{0}_best_score", levels[i].name);
			int score = PlayerPrefs.GetInt(key, 0);
			levels[i].bestScore = score;
			fullScores += score;
		}
		// A second pass is needed because fullScores is complete only after the first loop; for
		// example, bests of 300 and 500 give each button 800.
		for (int i = 0; i < levels.Length; i ++) {
			levels[i].SetFullScore (fullScores);
		}
		antal = PlayerPrefs.GetInt("antal_count", 0);
	}
	
	// Update is called once per frame
	void Update () {
		if (!pause.enable) {
			if (!init) {
				if (showMainInstraction) instruction.ShowMainInstruction();
				else isActive = true;
				
				if (showFullScore) {
					fullScoreOb.SetNumber (fullScores);
					fullScoreOb.ShowNum();
				}
				
				antalCountOb.SetNumber (antal);
				antalCountOb.ShowNum ();
				
				init = true;
			} else if (updateCounter < updateTime) {
				updateCounter += Time.deltaTime;
			} else {
				updateCounter = 0.0f;
				int a = PlayerPrefs.GetInt("antal_count", 0);
				if (a != antal) {
					antal = a;
					PlayerPrefs.SetInt("antal_count", antal);
					
					antalCountOb.SetNumber (antal);
				}
			}
		}
	}
	
	public void DecAntal (int antalCount) {
		antal -= antalCount;
		antalCountOb.SetNumber (antal);
		PlayerPrefs.SetInt("antal_count", antal);
	}
	
	public int GetAntal () {
		return antal;
	}
}
