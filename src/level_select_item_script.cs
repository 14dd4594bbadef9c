/*
 * One level tile on the selection map. On start it reads the level's saved star count, lays out
 * that many star sprites in a row, and picks the background sprite for its level number. Pressing
 * the tile enlarges it. Releasing it restores the scale, resets the level's saved death count to 0
 * and asks the screensaver object to open the tile's scene. Both press handlers do nothing while
 * the pause flag is on.
 */
using UnityEngine;

public class level_select_item_script : MonoBehaviour {
	public int level;
	public string sceneName;
	public Transform prefabStar;
	public float startXPosStart;
	public float starYPos;
	public float starStep = 0.1f;
	public level_fon_selector_script fon;

	private int starsCount;
	private game_pause_script pause;
	private screensaver_script ssObject;
	private bool isSelected;
	public Transform selectedFrame;

	private float deltaScale =  0.1f;

	// Use this for initialization
	void Start () {
		pause = GameObject.FindGameObjectWithTag("pause").GetComponent<game_pause_script>();
		ssObject = GameObject.FindGameObjectWithTag("screensaver").GetComponent<screensaver_script>();
		string starPref = string.Format("level_{0}_stars", level);
		// A never-played level has no star count saved and shows no star.
		starsCount = PlayerPrefs.GetInt(starPref, 0);
		Vector3 starPos = new Vector3();
		Transform star;
		for (int i = 0; i < starsCount; i++) {
			starPos = transform.position;
			// Stars step right from the tile. With start 0.5 and step 0.1, the third star (i = 2)
			// sits at x + 0.7.
			starPos.x += startXPosStart + i*starStep;
			starPos.y += starYPos;
			star = Instantiate(prefabStar, starPos, prefabStar.transform.rotation) as Transform;
            star.transform.parent = transform;
		}
		SpriteRenderer sr = fon.GetComponent<SpriteRenderer>();
		// level is 1-based, so level 1 takes sprites[0].
		sr.sprite = fon.sprites[level - 1];
	}

	void OnMouseDown () {
		if (!pause.enable) {
			Vector3 nScale = transform.localScale;
			nScale.x += deltaScale;
			nScale.y += deltaScale;
			transform.localScale = nScale;
		}
	}

	void OnMouseUp () {
		if (!pause.enable) {
			Vector3 nScale = transform.localScale;
			nScale.x -= deltaScale;
			nScale.y -= deltaScale;
			transform.localScale = nScale;
			string deathPref = string.Format("level_{0}_death", level);
			PlayerPrefs.SetInt(deathPref, 0);
			ssObject.Open(sceneName, -1);
		}
	}

	public void SetSelected() {
		isSelected = true;
		selectedFrame.active = true;
	}
}
