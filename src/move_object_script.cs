/*
 * A clickable arrow for the level grid. Pressing it enlarges it. Releasing it restores the scale
 * and scrolls the grid one column left when moveDist is negative, or right when it is positive;
 * zero does nothing. Both handlers are ignored while paused.
 */
using UnityEngine;

public class move_object_script : MonoBehaviour {
	public level_select_script movingObject;
	public float moveDist;

	private float deltaScale =  0.1f;
	private game_pause_script pause;
	
	// Use this for initialization
	void Start () {
		pause = GameObject.FindGameObjectWithTag("pause").GetComponent<game_pause_script>();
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
			if (moveDist < 0) {
				movingObject.MoveLeft();
			}
			else if (moveDist > 0) {
				movingObject.MoveRight();
			}
		}
	}
}
