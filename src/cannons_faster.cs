/*
 * Over time, makes the cannons fire more often and launch faster shots. Each enabled effect has
 * its own timer, and each time the timer reaches its interval the effect steps every cannon once
 * and the timer restarts.
 */
using UnityEngine;

public class cannons_faster : MonoBehaviour {
	
	public canon_script[] canons;
	
	public bool isIncFire=false;
	// value -  from shootSpeed	
	public float incFireSpeed;
	public float maxFireSpeed=1;
	public float incFireSpeedTime;
	private float fireCounter;	
	
	public bool isIncWizbangSpeed=false;
	public float incWizbangSpeed;
	public float incWizbangSpeedTime;
	public float maxWizbangSpeed=1;
	private float wizbangSpeedCounter;
	
	void Start () {
	}
	
	void Update () {
		if(isIncFire)
		{
			fireCounter+=Time.deltaTime;
			if(fireCounter>=incFireSpeedTime)
			{
				for(int i=0; i<canons.Length;i++)
				{
				// A cannon changes only while above the limit, so shootSpeed 2 with step 0.5 and
				// limit 1 goes 2, 1.5, 1 and then stops.
				if(canons[i].shootSpeed>maxFireSpeed)
					canons[i].shootSpeed-=incFireSpeed;
				}
				fireCounter=0;
			
			}
		}
		
		if(isIncWizbangSpeed)
		{
			wizbangSpeedCounter+=Time.deltaTime;
			if(wizbangSpeedCounter>=incWizbangSpeedTime)
			{
				for(int i=0; i<canons.Length;i++)
				{
				if(canons[i].wizbangSpeed<maxWizbangSpeed)
					canons[i].wizbangSpeed+=incWizbangSpeed;
				}
				wizbangSpeedCounter=0;
			
			}
		}
	}
}
