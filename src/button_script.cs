/*
 * Base for animated menu buttons. A button with isAnimate set starts at zero scale and waits
 * timeOutBeforeAnimate. It then grows 0.2 past maxScale and settles back to it. Hovering brings it
 * forward in z and can enlarge it, and nothing changes while the pause flag is set. Subclasses use
 * the pause and screensaver references found in Start in their click handlers.
 */
using UnityEngine;

public class button_script : MonoBehaviour {
	
	public bool changeScale = false;
	const float scaleSpeed = 4.0f;
	public bool isAnimate = true;
	public float timeOutBeforeAnimate = 1.0f;
	float timeOutCounter;
	
	public float maxScale = 1.0f;
	
	float currentScale;
	
	public bool changeZPos = true;
	
	public game_pause_script pause;
	public screensaver_script ssObject;
	
	// Use this for initialization
	void Start () {
		pause = GameObject.FindGameObjectWithTag("pause").GetComponent<game_pause_script>();
		ssObject = GameObject.FindGameObjectWithTag("screensaver").GetComponent<screensaver_script>();
		// Zero scale is where the grow animation starts; buttons with isAnimate off keep the scale
		// set in the scene.
		if(isAnimate)
		{
			Vector3 tmpScale = new Vector3(0.0f,0.0f,1);
			transform.localScale = tmpScale;
		}
	}
	
	bool isScaleUp = true;
	void Update()
	{
		if(!pause.enable)
		{
			if(isAnimate)
			{
				if(timeOutCounter<timeOutBeforeAnimate)
				{
					timeOutCounter+=Time.deltaTime;
				}
				else
				{
					if(isScaleUp)
					{
						currentScale+=Time.deltaTime*scaleSpeed;
						
						Vector3 tmpScale = new Vector3(currentScale, currentScale,1);
						transform.localScale = tmpScale;	
						
						// With maxScale 1, the rise to 1.2 takes 0.3 s at speed 4, and the drop
						// back takes 0.05 s.
						if(currentScale>maxScale+0.2f)
						{
							isScaleUp=false;
						}
					}
					else
					{
						currentScale-=Time.deltaTime*scaleSpeed;
						
						if(currentScale<=maxScale)
						{
							isAnimate=false;
							currentScale=maxScale;
						}
						
						Vector3 tmpScale = new Vector3(currentScale, currentScale,1);
						transform.localScale = tmpScale;
					}
				}
			}
		}
	}

	void OnMouseEnter()
	{
		if(!pause.enable)
		{
			if(changeZPos)
			{
				Vector3 tmpPos = transform.position;
				// Hover sets z to -8, and exit always sets it to -6, not to whatever z the button
				// started at.
				tmpPos.z = -8.0f;
				transform.position = tmpPos;
			}
			
			if(changeScale)
			{
				Vector3 tmpScale = new Vector3(maxScale+0.1f,maxScale+0.1f,1);
				transform.localScale = tmpScale;
			}
		}
	}

	void OnMouseExit()
	{
		if(!pause.enable)
		{
			if(changeZPos)
			{
				Vector3 tmpPos = transform.position;
				tmpPos.z = -6.0f;
				transform.position = tmpPos;
			}
			
			if(changeScale)
			{
				Vector3 tmpScale = new Vector3(maxScale,maxScale,1);
				transform.localScale = tmpScale;
			}
		}
	}
}
