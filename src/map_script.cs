/*
 * Lets the player drag the map by moving a camera, clamped to minX..maxX and minY..maxY, and keeps
 * movingItems at fixed offsets from the camera. Down records the camera position, the press point
 * and each item's offset. Move shifts the camera by the drag delta and re-places the items. Start
 * reuses the same pair to restore the camera position saved by map_ok_button_script.
 */
using UnityEngine;

public class map_script : MonoBehaviour {

	public Transform camera;
	public Transform[] movingItems;
	private game_pause_script pause;
	private map_game_info_script gInf;
	
	public float minX;
	public float minY;
	
	public float maxX;
	public float maxY;
	
	private Vector2 worldPoint;
	private Vector2 oldWorldPoint;
	private Vector3 cameraPos;
	public Vector3[] movingItemsPos;
	private bool isMoving;

	// Use this for initialization
	void Start () {
		pause = GameObject.FindGameObjectWithTag ("pause").GetComponent<game_pause_script>();
		gInf = GameObject.FindGameObjectWithTag ("game_info_object").GetComponent<map_game_info_script>();
		Vector3 pos = new Vector3();
		pos.x = PlayerPrefs.GetFloat("camera_x", 0);
		pos.y = PlayerPrefs.GetFloat("camera_y", 0);
		pos.z = -10.0f;
		// Down at the origin makes oldWorldPoint zero, so Move with the negated saved values adds
		// them to the camera position. A saved x of 3 moves the camera 3 to the right, subject to
		// the clamp.
		Down (new Vector2(0.0f,0.0f));
		pos.x = -pos.x;
		pos.y = -pos.y;
		Move (pos);
	}
	
	// Update is called once per frame
	void Update () {
		if (!pause.enable && gInf.isActive) {
			if (Input.GetMouseButtonDown(0))
			{
				worldPoint = Camera.main.ScreenToWorldPoint(Input.mousePosition);
				RaycastHit2D hit = Physics2D.Raycast(worldPoint, Vector2.zero);
				// Dragging starts only on a collider tagged "map", so presses on other objects do
				// not move the camera.
				if (hit.transform != null && hit.transform.tag == "map") {
					isMoving = true;
					Down (worldPoint);
				}
			} else if (Input.GetMouseButton(0) && isMoving) {
				worldPoint = Camera.main.ScreenToWorldPoint(Input.mousePosition);
				Move (worldPoint);
				oldWorldPoint = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			} else if (Input.GetMouseButtonUp(0)) {
				isMoving = false;
			}
		}
	}
	
	void Down (Vector2 pt) {
		cameraPos = camera.position;
		oldWorldPoint = pt;
		// movingItemsPos needs at least as many entries as movingItems.
		for (int i = 0; i < movingItems.Length; i ++) {
			movingItemsPos[i].x = movingItems[i].position.x - cameraPos.x;
			movingItemsPos[i].y = movingItems[i].position.y - cameraPos.y;
		}
	}
	
	void Move (Vector2 pt) {
		// A pointer move of +1 in x moves the camera by -1 before clamping.
		cameraPos.x += (oldWorldPoint.x - pt.x);
		cameraPos.y += (oldWorldPoint.y - pt.y);
		if (cameraPos.x < minX) cameraPos.x = minX;
		if (cameraPos.y < minY) cameraPos.y = minY;
		if (cameraPos.x > maxX) cameraPos.x = maxX;
		if (cameraPos.y > maxY) cameraPos.y = maxY;
		camera.position = cameraPos;
		Vector3 tmpPos;
		for (int i = 0; i < movingItems.Length; i ++) {
			tmpPos = movingItems[i].position;
			tmpPos.x = movingItemsPos[i].x + cameraPos.x;
			tmpPos.y = movingItemsPos[i].y + cameraPos.y;
			movingItems[i].position = tmpPos;
		}
	}
}
