/*
 * Bobs the object up and down, reversing every moveTime seconds, which is 0.15 units each way with
 * the defaults. It stops moving while gInf.isGameOver is set and destroys itself once gInf.canFire
 * becomes true.
 */
using UnityEngine;

public class take_it_script : MonoBehaviour {

	private game_information_script gInf;
	private float counter;

	public float moveTime = 0.5f;
	public float moveSpeed = 0.3f;
	private bool isMoveDown = true;

	void Start(){
		gInf = GameObject.FindGameObjectWithTag("game_info_object").GetComponent<game_information_script>();
	}

	void Update () {
		if(gInf.canFire)
			DestroyObject(gameObject);
		else if(!gInf.isGameOver){
			if(counter < moveTime){
				counter += Time.deltaTime;
				Vector3 newPos = transform.position;
				if(isMoveDown)
					newPos.y -= Time.deltaTime*moveSpeed;
				else
					newPos.y += Time.deltaTime*moveSpeed;

				transform.position = newPos;
			} else {
				// The frame that reverses direction does not move, and each leg lasts until the
				// counter first reaches moveTime.
				counter = 0;
				isMoveDown = !isMoveDown;
			}
		}
	}
}
