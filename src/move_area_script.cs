/*
 * Adjusts a mover's next position so that it does not overlap any border collider. The step from
 * currentPos to nextPos is sorted into one of eight compass octants, numbered clockwise from
 * up-left. If the mover's square around nextPos overlaps a border's bounds, the step is retried at
 * the same length in neighbouring octants, first clockwise and then anticlockwise. When every turn
 * is used up, the point in the step's own octant is returned.
 */
using UnityEngine;

public class move_area_script : MonoBehaviour {
	public Collider2D[] borders;
	private struct Rc {
		public float left;
		public float right;
		public float top;
		public float bottom;
	}

	public Vector3 GetPosition(Vector3 currentPos, Vector3 nextPos, float radius) {
		float dx = nextPos.x - currentPos.x;
		float dy = nextPos.y - currentPos.y;
		float R = Mathf.Sqrt(dx*dx + dy*dy);
		// Returns 0 when the step fits no octant band; 0 then counts as 8.
		int index = GetSqrIndex(dx, dy, R);
		Rc rc = new Rc();
		rc.left = nextPos.x - radius;
		rc.right = nextPos.x + radius;
		rc.top = nextPos.y + radius;
		rc.bottom = nextPos.y - radius;
		int increment = 0;
		int decrement = 0;
		Rc borRc = new Rc();
		bool isLoop = false;
		while (!isLoop) {
			isLoop = true;
			foreach(Collider2D border in borders) {
				borRc.left = border.bounds.center.x - border.bounds.size.x/2;
				borRc.right = border.bounds.center.x + border.bounds.size.x/2;
				borRc.top = border.bounds.center.y + border.bounds.size.y/2;
				borRc.bottom = border.bounds.center.y - border.bounds.size.y/2;
				// Boxes that only touch at an edge still count as overlapping, since the tests use
				// >= and <=.
				if (rc.right >= borRc.left && rc.left <= borRc.right && rc.top >= borRc.bottom && rc.bottom <= borRc.top) {
					isLoop = false;
					break;
				}
			}
			if (!isLoop) {
				// Trace from octant 4 (right): blocked tries go 5, 6, 7, then 3, 2, 1. If all of
				// these are blocked, the last branch turns back to 4.
				if (increment > -3) {
					increment--;
					index++;
					if (index == 9) {
						index = 1;
					}
				}
				else if (decrement < +3) {
					// The backward turns start again from the step's own octant.
					if (decrement == 0) {
						index -= 3;
					}
					decrement++;
					index--;
					if (index <= 0) {
						index += 8;
					}
				}
				else {
					// Undoes the three backward turns, landing on the step's own octant; setting
					// isLoop returns that point without testing it.
					index = index + 3;
					if (index > 8) {
						index = index - 8;
					}
					isLoop = true;
				}
				// Retried points keep the step length R but follow the exact octant direction.
				nextPos = GetPointFromIndex(currentPos, R, index);
				rc.left = nextPos.x - radius;
				rc.right = nextPos.x + radius;
				rc.top = nextPos.y + radius;
				rc.bottom = nextPos.y - radius;
			}
		}
		return nextPos;
	}

	Vector3 GetPointFromIndex(Vector3 currPoint, float radius, int index) {
		Vector3 calcPoint = currPoint;
		// Diagonals use R/√2 on each axis so they stay R away; R = 1 gives about 0.707. An index
		// outside 1..8 returns the current point.
		float apart = radius/1.4142f;//pow(2, 0.5)
		if(index == 1) {
			calcPoint.x -= apart;
			calcPoint.y += apart;
		}
		else if(index == 2) {
			calcPoint.y += radius;
		}
		else if(index == 3) {
			calcPoint.x += apart;
			calcPoint.y += apart;
		}
		else if(index == 4) {
			calcPoint.x += radius;
		}
		else if(index == 5) {
			calcPoint.x += apart;
			calcPoint.y -= apart;
		}
		else if(index == 6) {
			calcPoint.y -= radius;
		}
		else if(index == 7) {
			calcPoint.x -= apart;
			calcPoint.y -= apart;
		}
		else if(index == 8) {
			calcPoint.x -= radius;
		}
		return calcPoint;
	}

	int GetSqrIndex(float dx, float dy, float r) {
		int result = 0;
		// Each component is sorted as negative (<= -R/2), middle or positive (>= R/2), and the
		// 1.5R bounds always pass. A zero-length step fits no band, because each band has a strict
		// test against 0. For example, dx = 0.8 and dy = -0.6 give 5.
		float half = r/2;
		float oneAndHalf = half*3;
		if (dx <= -half && dx > -oneAndHalf && dy >= half && dy < oneAndHalf) {
			result = 1;
		}else if (dx <= half && dx > -half && dy >= half && dy < oneAndHalf) {
			result = 2;
		}else if (dx >= half && dx < oneAndHalf && dy >= half && dy < oneAndHalf) {
			result = 3;
		}else if (dx >= half && dx < oneAndHalf && dy >= -half && dy < half) {
			result = 4;
		}else if (dx >= half && dx < oneAndHalf && dy <= -half && dy > -oneAndHalf) {
			result = 5;
		}else if (dx >= -half && dx < half && dy <= -half && dy > -oneAndHalf) {
			result = 6;
		}else if (dx <= -half && dx > -oneAndHalf && dy <= -half && dy > -oneAndHalf) {
			result = 7;
		}else if (dx <= -half && dx > -oneAndHalf && dy >= -half && dy < half) {
			result = 8;
		}
		return result;
	}
}
