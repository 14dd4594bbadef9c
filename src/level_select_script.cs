/*
 * Builds the level selection grid and scrolls it sideways. Start places a tile for each unlocked
 * level, or for every level when isAllOpen is set, in columns of two. It then computes the scroll
 * range and moves the grid to its minPos end. MoveLeft and MoveRight shift the target x by one
 * column, and Update slides the object toward that target at a fixed speed while not paused.
 */
using UnityEngine;

public class level_select_script : MonoBehaviour {
	public int levelsCount;
	public level_select_item_script prefabLevelItem;
	public float HDistance = 1f;
	public float VDistance = 1f;
	public float startXPos;
	public float startYPos;
	public float speed = 1f;
	public bool isAllOpen;
	public string[] scenesName;

	private level_select_item_script[] items;
	private bool isMoving;
	private float maxPos;
	private float minPos;
	private float nextPos;
	private game_pause_script pause;

	// Use this for initialization
	void Start () {
		pause = GameObject.FindGameObjectWithTag("pause").GetComponent<game_pause_script>();
		int enableCounter = 0;
		int selected = 0;
		items = new level_select_item_script[levelsCount];
		Vector3 pos = new Vector3();
		for (int i = 0; i < levelsCount; i++) {
			string lvlPref = string.Format("level_{0}_unlocked", i+1);
			if (PlayerPrefs.GetInt(lvlPref, 0) != 0 || isAllOpen) {
				enableCounter++;
				pos = transform.position;
				// Levels fill columns of two. i = 0 is the top of column 0 and i = 1 sits below
				// it; i = 3 lands at x + HDistance, y - VDistance.
				pos.x += (i/2)*HDistance;
				pos.y -= (i - (i/2)*2)*VDistance;
				items[i] = Instantiate(prefabLevelItem, pos, prefabLevelItem.transform.rotation) as level_select_item_script;
				items[i].level = i+1;
				items[i].sceneName = scenesName[i];
				items[i].transform.parent = transform;
				// The highest enabled level ends up selected; if none is enabled, none is.
				selected = i;
			}
		}
		// Tiles of locked levels stay null, so this check keeps SetSelected off a slot that has no
		// tile.
		if (items[selected] != null) items[selected].SetSelected();
		maxPos = transform.position.x;
		if (enableCounter > 4) {
			// With 7 enabled levels there are (7 + 1) / 2 = 4 columns, so minPos = x - 2 *
			// HDistance; with 4 or fewer the range is a single point and nothing scrolls.
			minPos = transform.position.x - HDistance*((enableCounter + 1)/2 - 2);
		}
		else {
			minPos = transform.position.x;
		}
		Vector3 newPos = transform.position;
		newPos.x = minPos;
		transform.position = newPos;
		nextPos = minPos;
	}
	
	// Update is called once per frame
	void Update () {
		if (!pause.enable) {
			// Each step clamps at nextPos, so the exact comparison is eventually met.
			if (transform.position.x != nextPos) {
				Vector3 pos = transform.position;
				if (pos.x > nextPos) {
					pos.x -= Time.deltaTime*speed;
					if (pos.x < nextPos) {
						pos.x = nextPos;
					}
				}
				else if (pos.x < nextPos) {
					pos.x += Time.deltaTime*speed;
					if (pos.x > nextPos) {
						pos.x = nextPos;
					}
				}
				transform.position = pos;
			}
		}
	}

	public void MoveLeft () {
		// The 0.01 margin keeps float drift from repeated HDistance steps from allowing a move
		// past the limit.
		if (nextPos != minPos && nextPos > minPos + 0.01f) {
			nextPos -= HDistance;
		}
	}

	public void MoveRight() {
		if (nextPos != maxPos && nextPos < maxPos - 0.01f) {
			nextPos += HDistance;
		}
	}
}
