/*
 * Sets where three movable borders head when a button fires. Each target is chosen by comparing
 * the current positions of borders 0, 1 and 2 against fixed thresholds. Only button 0 reads st,
 * and only for st 1. Every other button id acts the same for any state. Where a target is written,
 * both moving points get the same coordinates.
 */
using UnityEngine;

public class sp3_push_button_script : base_sp_push_button_script {

	public override void SetButtonState(int id, int st)
	{
		if(id == 0)
		{
			if(st == 1)
			{
				// Border 0 stops at x -0.7, unless border 1 sits at x at most -0.6 and y at least
				// 3.3, in which case it goes on to -1.6.
				if(borders[1].transform.position.x > -0.6f ||  borders[1].transform.position.y < 3.3f)
					borders[0].movingPoint2 = new Vector2(-0.7f, 3.4f);
				else
					borders[0].movingPoint2 = new Vector2(-1.6f, 3.4f);
			}
		}
		else if(id == 1)
		{
			// Button 1 moves border 1 within its row. From x above 1.0 on the top row it steps to
			// 0.2, or to -0.7 when border 0 is left of -0.8. From anywhere else on that row it
			// returns to 1.1.
			if(borders[1].transform.position.y > 3.3f)
			{
				if(borders[1].transform.position.x > 1.0f)
				{
					if(borders[0].transform.position.x < -0.8f)
					{
						borders[1].movingPoint2 = new Vector2(-0.7f, 3.4f);
						borders[1].movingPoint1 = new Vector2(-0.7f, 3.4f);
					}
					else
					{
						borders[1].movingPoint2 = new Vector2(0.2f, 3.4f);
						borders[1].movingPoint1 = new Vector2(0.2f, 3.4f);
					}
				}
				else
				{
					borders[1].movingPoint2 = new Vector2(1.1f, 3.4f);
					borders[1].movingPoint1 = new Vector2(1.1f, 3.4f);
				}
			}
			else if(borders[1].transform.position.y > 2.5f)
			{
				borders[1].movingPoint2 = new Vector2(-0.7f, 2.6f);
				borders[1].movingPoint1 = new Vector2(-0.7f, 2.6f);
			}
			else if(borders[1].transform.position.x > 1.0f)
			{
				if(borders[2].transform.position.y < 1.7f)
				{
					borders[1].movingPoint2 = new Vector2(-0.7f, 1.8f);
					borders[1].movingPoint1 = new Vector2(-0.7f, 1.8f);
				}
				else
				{
					borders[1].movingPoint2 = new Vector2(0.2f, 1.8f);
					borders[1].movingPoint1 = new Vector2(0.2f, 1.8f);
				}
			}
			else
			{
				borders[1].movingPoint2 = new Vector2(1.1f, 1.8f);
				borders[1].movingPoint1 = new Vector2(1.1f, 1.8f);
			}
		}
		else if(id == 2)
		{
			// Button 2 moves border 1 along the x -0.7 column. With x above -0.6, its target is
			// set to where it already stands.
			if(borders[1].transform.position.x > -0.6f)
			{
				borders[1].movingPoint2 = borders[1].transform.position;
				borders[1].movingPoint1 = borders[1].transform.position;
			}
			else if(borders[1].transform.position.y > 3.3f)
			{
				// From the top it drops to y 1.8 when border 2 is below 1.7, and to 2.6 otherwise.
				if(borders[2].transform.position.y < 1.7f)
				{
					borders[1].movingPoint2 = new Vector2(-0.7f, 1.8f);
					borders[1].movingPoint1 = new Vector2(-0.7f, 1.8f);
				}
				else
				{
					borders[1].movingPoint2 = new Vector2(-0.7f, 2.6f);
					borders[1].movingPoint1 = new Vector2(-0.7f, 2.6f);
				}
			}
			else if(borders[1].transform.position.y > 2.5f)
			{
				// From the middle it rises to 3.4 when border 0 is left of -0.8. Otherwise it
				// drops to 1.8 when border 2 is below 1.7, and else stays at 2.6.
				if(borders[0].transform.position.x < -0.8f)
				{
					borders[1].movingPoint2 = new Vector2(-0.7f, 3.4f);
					borders[1].movingPoint1 = new Vector2(-0.7f, 3.4f);
				}
				else if(borders[2].transform.position.y < 1.7f)
				{
					borders[1].movingPoint2 = new Vector2(-0.7f, 1.8f);
					borders[1].movingPoint1 = new Vector2(-0.7f, 1.8f);
				}
				else
				{
					borders[1].movingPoint2 = new Vector2(-0.7f, 2.6f);
					borders[1].movingPoint1 = new Vector2(-0.7f, 2.6f);
				}
			}
			else
			{
				// From the bottom it rises to 3.4 or to 2.6, depending only on whether border 0 is
				// left of -0.8.
				if(borders[0].transform.position.x < -0.8f)
				{
					borders[1].movingPoint2 = new Vector2(-0.7f, 3.4f);
					borders[1].movingPoint1 = new Vector2(-0.7f, 3.4f);
				}
				else
				{
					borders[1].movingPoint2 = new Vector2(-0.7f, 2.6f);
					borders[1].movingPoint1 = new Vector2(-0.7f, 2.6f);
				}
			}
		}
		else if(id == 3)
		{
			// Button 3 moves border 2 when its x is above -0.8. At the bottom, with y below 0.4,
			// it rises to 1.0 when border 1 sits low on the left (x below -0.6, y below 1.9), and
			// to 1.8 otherwise. Higher up it returns to 0.3.
			if(borders[2].transform.position.x > -0.8f)
			{
				if(borders[2].transform.position.y < 0.4f)
				{
					if(borders[1].transform.position.x < -0.6f && borders[1].transform.position.y < 1.9f)
					{
						borders[2].movingPoint2 = new Vector2(-0.7f, 1.0f);
						borders[2].movingPoint1 = new Vector2(-0.7f, 1.0f);
					}
					else
					{
						borders[2].movingPoint2 = new Vector2(-0.7f, 1.8f);
						borders[2].movingPoint1 = new Vector2(-0.7f, 1.8f);
					}
				}
				else
				{
					borders[2].movingPoint2 = new Vector2(-0.7f, 0.3f);
					borders[2].movingPoint1 = new Vector2(-0.7f, 0.3f);
				}
			}
			else
			{
				// With x at most -0.8, border 2 is kept where it stands.
				borders[2].movingPoint2 = borders[2].transform.position;
				borders[2].movingPoint1 = borders[2].transform.position;
			}
		}
		else if(id == 4)
		{
			// Button 4 slides border 2 along y 0.3. Above that row it stays put. From x left of
			// -0.8 it goes to -0.7, and otherwise to -2.4.
			if(borders[2].transform.position.y > 0.4f)
			{
				borders[2].movingPoint2 = borders[2].transform.position;
				borders[2].movingPoint1 = borders[2].transform.position;
			}
			else if(borders[2].transform.position.x < -0.8f)
			{
				borders[2].movingPoint2 = new Vector2(-0.7f, 0.3f);
				borders[2].movingPoint1 = new Vector2(-0.7f, 0.3f);
			}
			else
			{
				borders[2].movingPoint2 = new Vector2(-2.4f, 0.3f);
				borders[2].movingPoint1 = new Vector2(-2.4f, 0.3f);
			}
		}
	}
}
