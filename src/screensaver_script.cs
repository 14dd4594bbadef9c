/*
 * Runs scene transitions. Start spawns a dark overlay at each offset in positions, relative to
 * this object. Each overlay gets the shared lifetime and speed plus its own timeOut. Start also
 * sets the pause flag to isOpen. Open records the target, pauses input and starts every overlay.
 * Update then waits lifeTime + 0.5 seconds before leaving the scene.
 */
using UnityEngine;

public class screensaver_script : MonoBehaviour {
	public dark_script prefabDark;
	public float[] timeOuts;
	public float lifeTime = 1f;
	public float speed = 1f;
	public Vector3[] positions;
	public bool isOpen = true;
	public bool ignoreInstruction;
	
	private dark_script[] darks;
	private game_pause_script pause;
	private string levelName = string.Empty;
	private int levelId = -1;
	private float changeLevelCounter;
	private bool isStartClose;

	// Use this for initialization
	void Start () {
		pause = GameObject.FindGameObjectWithTag("pause").GetComponent<game_pause_script>();
		pause.enable = isOpen;
		darks = new dark_script[positions.Length];
		for (int i = 0; i < darks.Length; i++) {
			Vector3 pos = positions[i];
			pos.x += transform.position.x;
			pos.y += transform.position.y;
			darks[i] = Instantiate(prefabDark, pos, prefabDark.transform.rotation) as dark_script;
			darks[i].transform.parent = transform;
			darks[i].lifeTime = lifeTime;
			darks[i].speed = speed;
			// timeOuts is indexed by position, so it must have at least positions.Length entries.
			darks[i].timeOut = timeOuts[i];
			darks[i].ignoreInstruction = ignoreInstruction;
			darks[i].isOpen = isOpen;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (isStartClose) {
			if (changeLevelCounter < lifeTime + 0.5f) {
				changeLevelCounter += Time.deltaTime;
			}
			else {
				// A scene name wins over an index, so Open("map", -1) loads map. With an empty
				// name and id -1, the application quits.
				if (levelName != string.Empty) {
					Application.LoadLevel(levelName);
				}
				else if (levelId != -1) {
					Application.LoadLevel(levelId);
				}
				else {
					Application.Quit();
				}
			}
		}
	}

	public void Open(string lvlName, int lvlId) {
		levelId = lvlId;
		levelName = lvlName;
		isStartClose = true;
		pause.enable = true;
		for (int i = 0; i < darks.Length; i++) {
			darks[i].Open();
		}
	}
}
