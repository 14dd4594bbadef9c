/*
 * Scales an overlay between zero and a fixed maximum over time. Start sets the initial scale from
 * isOpen and, if it is open, begins closing it; Open starts growing it. Each transition waits
 * timeOut and then changes the scale at speed for lifeTime seconds. A close then snaps to 0 and,
 * if ignoreInstruction is set, clears the pause flag at most once.
 */
using UnityEngine;

public class dark_script : MonoBehaviour {
	
	public float timeOut;
	float timeOutCounter;
	float lifeTimeCounter;
	
	public float speed = 1.0f;
	public float lifeTime = 1.0f;
	
	float maxScale = 2.253147f;
	bool isOpening = true;
	public bool isOpen = true;
	
	float curScale;
	
	game_pause_script pause;
	
	bool enable;
	
	public bool ignoreInstruction;
	
	bool pauseWasSetted;
	// Use this for initialization
	void Start () {
		
		pause = GameObject.FindGameObjectWithTag("pause").GetComponent<game_pause_script>();	
		// Large counter values keep the timeline parked until Close or Open resets them to zero.
		timeOutCounter = 99999;
		lifeTimeCounter = 99999;	
		
		if(isOpen)
		{
			curScale = maxScale;
		}
		else
		{
			curScale = 0;
		}
		
		SetScale();
		
		if(isOpen)
		{
			Close();
		}
	}
	
	void Update()
	{
		if(enable)
		{
			if(timeOutCounter<timeOut)
			{
				timeOutCounter+=Time.deltaTime;
			}
			else if(lifeTimeCounter<lifeTime)
			{
				lifeTimeCounter+=Time.deltaTime; 
				
				if(isOpening)
				{
					// Opening grows by speed per second for lifeTime seconds; for example, speed 1
					// and lifeTime 1 add 1.0 to the scale.
					curScale+= Time.deltaTime*speed; 
				}
				else
				{
					curScale-=Time.deltaTime*speed;
					if(curScale<0)
					{
						curScale = 0;
					}
				}
				SetScale();
			}
			else if(!isOpening&&curScale>0)
			{
				curScale = 0;
				
				SetScale();
			}
			else if(!isOpening)
			{
				if(ignoreInstruction&&!pauseWasSetted&&enable&&pause.enable)
				{
					pause.enable = false;
					pauseWasSetted = true;
				}
				
				enable = false;
			}
		}
	}
	
	void SetScale()
	{
		Vector3 tmpScale = new Vector3(curScale, curScale, 1);
		transform.localScale = tmpScale;
	}
	
	void Close()
	{
		timeOutCounter = 0;
		lifeTimeCounter = 0;
		isOpening = false;
		enable = true;
	}
	
	public void Open()
	{
		timeOutCounter = 0;
		lifeTimeCounter = 0;
		isOpening = true;
		enable = true;
	}
}
