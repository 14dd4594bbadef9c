/*
 * Animated buy button on the map. Open stores the level button, waits timeOutBeforeAnimate, then
 * pops the button in with an overshoot; Close bulges it once and shrinks it to nothing. A click
 * pays the level's price, marks the level as sold in PlayerPrefs and closes the instruction.
 */
using UnityEngine;

public class map_buy_button_script : MonoBehaviour {
	
	public bool isAnimate=true;
	public map_instruction_script instruction;
	public float timeOutBeforeAnimate;
	
	private const float scaleSpeed=4f;
	public float maxSize=1.0f;
	
	private game_pause_script pause;
	private screensaver_script ssObject;

	private map_game_info_script gInf;

	private float timeOutCounter;
	private float currentScale;
	
	private bool isScaleUp=true;
	
	private map_level_open_button lvOpButton;
	
	/// <summary>
	/// Open moves the state from bsNone through bsBeforeOpening and bsOpening to bsOpen; Close
	/// moves it through bsHiding to bsHide.
	/// </summary>
	private enum buttonState{bsNone, bsBeforeOpening, bsOpening, bsOpen, bsHiding, bsHide};
	
	private buttonState state;
	
	// Use this for initialization
	void Start () {
		pause=GameObject.FindGameObjectWithTag("pause").GetComponent<game_pause_script>();
		ssObject=GameObject.FindGameObjectWithTag("screensaver").GetComponent<screensaver_script>();
		gInf=GameObject.FindGameObjectWithTag("game_info_object").GetComponent<map_game_info_script>();
		
		if(isAnimate)
		{
			Vector3 v=new Vector3(0,0,1);
			transform.localScale=v;
			state=buttonState.bsNone;
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Nothing animates until Open is called, and nothing ever animates with isAnimate off.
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
			// With maxSize 1 and scaleSpeed 4, the scale passes 1.2 after about 0.3 s, then
			// shrinks back and is clamped to exactly 1 as the state becomes bsOpen.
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
			// Hiding first bulges past maxSize+0.2 from the current scale, then shrinks to 0 and
			// ends in bsHide.
			if(currentScale>maxSize+0.2f)
			isScaleUp=false;
		}else
		{
			currentScale-=Time.deltaTime*scaleSpeed;
			if(currentScale<=0)
			{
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
			// Relies on Open having stored lvOpButton. The _sell key is built from the level
			// button's object name, and CheckState is then called on that button.
			gInf.DecAntal(lvOpButton.price);
			var key=string.Format("{0}_sell",lvOpButton.name);
			PlayerPrefs.SetInt(key,1);
			lvOpButton.CheckState();
			instruction.CloseMainInstruction();
		}
	}

	public void Open(map_level_open_button lvOpBtn)
	{
		lvOpButton=lvOpBtn;
		state=buttonState.bsBeforeOpening;
		timeOutCounter=0;
		isScaleUp=true;
	}
	
	public void Close()
	{
		state=buttonState.bsHiding;
		isScaleUp=true;
	}
	
	
	void OnMouseEnter()
	{
		if(!pause.enable && state!=buttonState.bsHiding && state!=buttonState.bsOpening)
		{
		// Hovering enlarges the button by 0.1 and leaving undoes it; both are skipped while
		// opening or hiding so the animated scale is not disturbed.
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
