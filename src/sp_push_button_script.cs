/*
 * Sets targets for borders 0, 1, 3 and 4 when buttons 0, 1 or 4 are pressed (st 1) or released (st
 * 0), using the borders' current positions and isBlocked flags. An isBlocked flag set by one event
 * of a button is checked and cleared by that button's opposite event.
 */
using UnityEngine;

public class sp_push_button_script : base_sp_push_button_script {
	
	public override void SetButtonState(int id, int st){
		if(id == 0){
			if(st == 1){
				// Pressing button 0 raises border 1 to (0.6, 3.5) only while border 4 is left of
				// 0.5. It moves border 4 to x 1.4 only while border 1 is below 3.4.
				if(borders[4].transform.position.x < 0.5f){
					borders[1].movingPoint2 = new Vector2(0.6f, 3.5f);
				}
				
				if(borders[1].transform.position.y < 3.4f){
					borders[4].movingPoint2 = new Vector2(1.4f, 3.5f);
				}
			} else if(st == 0){
				// On release, a border 4 left of 1.3 steps back to -0.3 or 0.6, depending on which
				// side of 0.5 it is.
				if(borders[4].transform.position.x < 1.3f){
					if(borders[4].transform.position.x < 0.5f){
						borders[4].movingPoint2 = new Vector2(-0.3f, 3.5f);
					} else {
						borders[4].movingPoint2 = new Vector2(0.6f, 3.5f);
					}
				}
				
				if(borders[1].transform.position.y < 3.4f){
					borders[1].movingPoint2 = new Vector2(0.6f, 2.8f);
				}
			}
		} else if(id == 1){
			if(st == 1){
				// Border 0's first point moves to x 1.4 only when the border is right of 0.7 and
				// not blocked.
				if(borders[0].transform.position.x > 0.7f && !borders[0].isBlocked){
					borders[0].movingPoint1 = new Vector2(1.4f,3.5f);
				}
				
				if(borders[4].transform.position.x < 0.5f){
					borders[4].movingPoint2 = new Vector2(-0.3f, 3.5f);
				} else if(borders[4].transform.position.x > 0.7f){
					// A border 4 right of 0.7 is marked blocked rather than moved, and the release
					// below then only clears the mark.
					borders[4].isBlocked = true;
				}
				
			} else if(st == 0){ 
				if(borders[0].transform.position.x > 0.7f && !borders[0].isBlocked){
					if(borders[4].transform.position.x < 0.5f){
						borders[0].movingPoint1 = new Vector2(0.6f, 3.5f);
					}
				}
				
				if(borders[4].isBlocked){
					borders[4].isBlocked = false;
				} else if(borders[4].transform.position.x < 0.5f){
					// Otherwise, a border 4 left of 0.5 follows border 0. It goes to 1.4, 0.6 or
					// -0.3 when border 0 is right of 1.5, right of 0.7, or further left.
					if(borders[0].transform.position.x > 1.5f) {
						borders[4].movingPoint2 = new Vector2(1.4f, 3.5f);
					} else if(borders[0].transform.position.x > 0.7f) {
						borders[4].movingPoint2 = new Vector2(0.6f, 3.5f);
					} else {
						borders[4].movingPoint2 = new Vector2(-0.3f, 3.5f);
					}
				}
			}
		} else if(id == 4){
			if(st == 1){
				if(borders[0].transform.position.x > 1.5f){
					if(borders[1].transform.position.y < 3.4f){
						borders[0].isBlocked = true;
						borders[1].movingPoint2 = new Vector2(0.6f, 3.5f);
					}
				} else if(borders[0].transform.position.x > 0.7f){
					if(borders[1].transform.position.y < 3.4f){
						borders[0].movingPoint1 = new Vector2(1.4f,3.5f);
						borders[1].movingPoint2 = new Vector2(0.6f,2.8f);
					}
				}
				
				// Border 3 alternates between y 4.2 and 2.8. A release while it is above 4.1
				// blocks it, so the next press of button 4 only unblocks it and leaves it high.
				if(borders[3].isBlocked){
					borders[3].isBlocked = false;
				} else {
					borders[3].movingPoint2 = new Vector2(-1.2f, 4.2f);
				}
			} else if(st == 0){
				if(borders[0].isBlocked){
					borders[0].isBlocked = false;
					borders[0].movingPoint1 = new Vector2(0.6f,3.5f);
				} else if(borders[0].transform.position.x > 0.7f){
					if(borders[1].transform.position.y < 3.4f){
						borders[0].movingPoint1 = new Vector2(0.6f,3.5f);
						borders[1].movingPoint2 = new Vector2(0.6f,3.5f);
					}
				}
				
				if(borders[3].transform.position.y > 4.1f){
					borders[3].isBlocked = true;
				} else {
					borders[3].movingPoint2 = new Vector2(-1.2f, 2.8f);
				}
			}
		}
	}
}
