/*
 * Retargets the waypoints of movable borders when a push button changes state, picking each new
 * point from where the borders sit at that moment. Buttons 0 and 2 move border 2's points, and
 * button 1 moves border 0's first point.
 */
using UnityEngine;

public class sp2_push_button_script : base_sp_push_button_script {
	override public void SetButtonState(int id, int st){
		if (id==2) {
			if(st==1){
				if(borders[1].transform.position.y<1){
					Vector2 p = new Vector2(-0.9f, 2f);
					borders[2].movingPoint2=p;			
				}
			}
			else{
				// On release, the point returns to x 0.1 only while border 2 lies above x -0.4 and
				// either below x 2.3 or border 1 is below y 1.
				if(borders[2].transform.position.x>-0.4f&&(borders[2].transform.position.x<2.3f||borders[1].transform.position.y<1)){
					Vector2 p = new Vector2(0.1f, 2f);
					borders[2].movingPoint2=p;
				}
			}
		}
		if (id==0) {
			if(st==1){
				Vector2 p = new Vector2(4.4f, 2f);
				borders[2].movingPoint1=p;
				// Border 0's height picks border 2's second point: below y 2.4 gives x 0.1,
				// otherwise x -0.9.
				if(borders[0].transform.position.y<2.4f){
					p = new Vector2(0.1f, 2f);
					borders[2].movingPoint2=p;
				}
				else{
					p = new Vector2(-0.9f, 2f);
					borders[2].movingPoint2=p;
				}
			}
			else{
				if(borders[2].transform.position.x<2.3f){
					Vector2 p = new Vector2(0.6f, 2f);
					borders[2].movingPoint1=p;
				}
				else{
					Vector2 p = new Vector2(2.4f, 2f);
					borders[2].movingPoint2=p;
				}
			}
		}
		if (id==1) {
			if(st==1){
				// The point is lifted to y 2.9 only if border 0 is already above y 2.4.
				if(borders[0].transform.position.y>2.4f){
					Vector2 p = new Vector2(-0.8f, 2.9f);
					borders[0].movingPoint1=p;
				}
			}
			else{
				Vector2 p = new Vector2(-0.8f, 2.2f);
				borders[0].movingPoint1=p;	
			}
		}
	}
}
