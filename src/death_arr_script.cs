/*
 * Keeps a hazard circling its grandparent's position and ends the game when the hero touches it
 * while it is active.
 */
using UnityEngine;

public class death_arr_script : MonoBehaviour {
	public float radius = 1;
	public float angle;
	public float speed = 90;
	
	private game_information_script gInf;
	private game_pause_script pause;
	
	private bool isActive = true;
	
	
	void Start () {
		pause =  GameObject.FindGameObjectWithTag("pause").GetComponent<game_pause_script>();
		gInf = GameObject.FindGameObjectWithTag("game_info_object").GetComponent<game_information_script>();
	}
	
	
	void Update () {
		if(!gInf.isGameOver && !pause.enable && isActive){
			Rotate();
			Move();
			
			// Advances speed degrees per second and wraps above 360.
			angle+=speed*Time.deltaTime;
			if(angle>360){
				angle-=360;
			}
		}
	}
	
	private void Rotate(){
		Quaternion rotate = Quaternion.Euler(0, 0, -(angle+90));
		this.transform.rotation = rotate; 
	}
	
	/// <summary>
	/// The angle runs clockwise from straight up: x uses sine and y uses cosine, so angle 90 sits
	/// radius units to the right. A parent and a grandparent are both required.
	/// </summary>
	private void Move(){
		Transform center = this.transform.parent.transform.parent;
		Vector3 pos = this.transform.position;
		pos.x = center.transform.position.x + radius*Mathf.Sin(angle * Mathf.Deg2Rad);
		pos.y = center.transform.position.y + radius * Mathf.Cos(angle * Mathf.Deg2Rad);
		this.transform.position = pos;
	}
	
	void OnTriggerEnter2D(Collider2D coll) {
		if(!gInf.isGameOver && !pause.enable && isActive && coll.gameObject.tag == "hero"){
			gInf.StartGameOver();
		}
	}
	
	/// <summary>
	/// Clears isActive so the trigger can no longer end the game while Destroy is pending.
	/// </summary>
	public void Deactivate(){
		isActive = false;
		Destroy(this.gameObject);
	}
}
