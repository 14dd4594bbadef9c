/*
 * Button 1 drives border 0. Pressing sets its second moving point to (0, 6). Releasing sets its
 * first point to y 4.8 when the border is above 4.1, and to y 3.2 otherwise.
 */
using UnityEngine;

public class sp4_push_button_script : base_sp_push_button_script {

	public override void SetButtonState(int id, int st)
	{
		if(id == 1)
		{
			if(st == 1){
				
				borders[0].movingPoint2 = new Vector2(0.0f, 6f);
			}
			else if(st == 0){
				if(borders[0].transform.position.y > 4.1f){
					borders[0].movingPoint1 = new Vector2(0.0f, 4.8f);
				} else {
					borders[0].movingPoint1 = new Vector2(0.0f, 3.2f);
				}
			}
		}
	}
}
