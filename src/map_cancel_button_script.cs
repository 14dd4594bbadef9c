/*
 * Cancel button on the map with the same pop animation as the buy button. Open waits
 * timeOutBeforeAnimate, then scales in past maxSize+0.2 and settles at maxSize. Close bulges once
 * and shrinks to zero, and a click only closes the main instruction.
 */
using UnityEngine;

public class map_cancel_button_script : MonoBehaviour {
	
	public bool isAnimate=true;
	public map_instruction_script instruction;
	public float timeOutBeforeAnimate;
	
	private const float scaleSpeed=4f;
	public float maxSize=1.0f;
	
	private game_pause_script pause;
	private screensaver_script ssObject;

	private float timeOutCounter;
	private float currentScale;
	
	private bool isScaleUp=true;
	
	private enum buttonState{bsNone, bsBeforeOpening, bsOpening, bsOpen, bsHiding, bsHide};
	
	private buttonState state;
	
	// Use this for initialization
	void Start () {
		pause=GameObject.FindGameObjectWithTag("pause").GetComponent<game_pause_script>();
		ssObject=GameObject.FindGameObjectWithTag("screensaver").GetComponent<screensaver_script>();
		
		if(isAnimate)
		{
			Vector3 v=new Vector3(0,0,1);
			transform.localScale=v;
			state=buttonState.bsNone;
		}
	}
	
	// Update is called once per frame
	void Update () {
		// The button stays idle until Open sets bsBeforeOpening. With isAnimate off, the button
		// keeps its scene scale and never animates.
		if(isAnimate && state!=buttonState.bsNone && !pause.enable)
		{
		
		// opening button
		if(timeOutCounter<timeOutBeforeAnimate && state==buttonState.bsBeforeOpening)
		timeOutCounter+=Time.deltaTime;
		else if(state==buttonState.bsBeforeOpening)
		state=buttonState.bsOpening;
		
		// opening
		if(state==buttonState.bsOpening)
		{
		if(isScaleUp)	
		{
			currentScale+=Time.deltaTime*scaleSpeed;
			Vector3 v=new Vector3(currentScale, currentScale, 1);
			transform.localScale=v;
			// With maxSize 1 and scaleSpeed 4, the scale passes 1.2 after about 0.3 s, then falls
			// back and is clamped to exactly 1.
			if(currentScale>maxSize+0.2f)
			isScaleUp=false;
		}else
		{
			currentScale-=Time.deltaTime*scaleSpeed;
			if(currentScale<=maxSize)
			{
			state=buttonState.bsOpen;
			currentScale=maxSize;
			isScaleUp=true;
			}
			
			Vector3 v=new Vector3(currentScale, currentScale, 1);
			transform.localScale=v;
			
		}
		}else if(state==buttonState.bsHiding)
		{
		if(isScaleUp)	
		{
			currentScale+=Time.deltaTime*scaleSpeed;
			Vector3 v=new Vector3(currentScale, currentScale, 1);
			transform.localScale=v;
			if(currentScale>maxSize+0.2f)
			isScaleUp=false;
		}else
		{
			currentScale-=Time.deltaTime*scaleSpeed;
			if(currentScale<=0)
			{
			// Clamped at 0 so the button ends fully collapsed in bsHide.
			currentScale=0;
			state=buttonState.bsHide;
			}
			
			Vector3 v=new Vector3(currentScale, currentScale, 1);
			transform.localScale=v;
			
		}
		
		}
		}
		
	}

	void OnMouseUp()
	{
		if(!pause.enable)
		{
		instruction.CloseMainInstruction();
		}
	}

	public void Open()
	{
		state=buttonState.bsBeforeOpening;
		// Resets the delay and direction so a reopened button waits and overshoots again.
		timeOutCounter=0;
		isScaleUp=true;
	}
	
	public void Close()
	{
		state=buttonState.bsHiding;
		// isScaleUp is reset so hiding always starts with the upward bulge.
		isScaleUp=true;
	}
	
	
	void OnMouseEnter()
	{
		// Hovering grows the scale by 0.1 and leaving shrinks it; both are skipped during opening
		// and hiding so they do not fight the animation.
		if(!pause.enable && state!=buttonState.bsHiding && state!=buttonState.bsOpening)
		{
		var v=transform.localScale;
		v.x+=0.1f;
		v.y+=0.1f;
		transform.localScale=v;
		}
	}
	
	void OnMouseExit()
	{
		if(!pause.enable && state!=buttonState.bsHiding && state!=buttonState.bsOpening)
		{
		var v=transform.localScale;
		v.x-=0.1f;
		v.y-=0.1f;
		transform.localScale=v;
		}
	}
}
