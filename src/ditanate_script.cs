/*
 * The first collision with an object tagged "hero" starts the linked fire moving and shows the on
 * sprite, once only.
 */
using UnityEngine;

public class ditanate_script : MonoBehaviour {
	
	public fire_moving_script fire;
	
	public Sprite on;

	private bool isOn;
	
	void OnCollisionEnter2D(Collision2D coll){
		
		if(coll.gameObject.tag == "hero" && !isOn){
			fire.StartMoving();
			isOn = true;
			SpriteRenderer rend = GetComponent<SpriteRenderer>();
			rend.sprite = on;
		}
	}
}
