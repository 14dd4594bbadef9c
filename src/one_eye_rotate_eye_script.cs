/*
 * Spins this object about z while the shared pause is off. It advances a target angle by
 * rotationSpeed per second, lowering it when clockwise and raising it otherwise, and wraps the
 * target into 0 to 360. It does nothing when rotationSpeed is zero or negative.
 */
using UnityEngine;

public class one_eye_rotate_eye_script : MonoBehaviour {

	public float rotationSpeed;
	public bool isOnClockRotated = true;

	private float rotateTo;
	private float rotationCounter;
	private game_pause_script pause;



	// Use this for initialization
	void Start () {

		pause = GameObject.FindGameObjectWithTag("pause").GetComponent<game_pause_script>();
		rotateTo = transform.eulerAngles.z;
	}
	
	// Update is called once per frame
	void Update () {
	
		if (!pause.enable){
			Rotate();
		}
	}

	private void Rotate(){
		
		if(rotationSpeed > 0){

			// The target advances only once the object has reached it, to within one degree.
			if (Mathf.Abs(rotateTo - transform.eulerAngles.z) < 1){
				if (isOnClockRotated) {
					rotateTo -= rotationSpeed * Time.deltaTime;
				} else {
					rotateTo += rotationSpeed * Time.deltaTime;
				}

				if (rotateTo < 0) {
					rotateTo = 360 + rotateTo;
				}

				if (rotateTo >= 360) {
					rotateTo = rotateTo - 360;
				}
			}

			Quaternion quater = Quaternion.Euler(new Vector3(0,0,rotateTo));
			transform.rotation = quater;
		}
	}
}
