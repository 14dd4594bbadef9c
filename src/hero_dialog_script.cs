/*
 * Times the hero's speech bubbles on unpaused frames before game over. Each interval ends by
 * resetting the four other dialogs and opening dialog curTime in txtDil. After any saved death on
 * this level, it always shows id -1 with useDefault after each defaultTime.
 */
using UnityEngine;

public class hero_dialog_script : MonoBehaviour {
	
	public float defaultTime = 10.0f;
	
	public float[] times;
	
	public dialog_script dil1;
	public dialog_script dil2;
	public dialog_script dil3;
	public dialog_script dil4;
	
	public dialog_script txtDil;
	
	private float counter;
	
	private int curTime = 0;
	
	private game_information_script gInf;
	
	private int deathCount;
	
	private game_pause_script pause;
	
	// Use this for initialization
	void Start () 
	{
		gInf = GameObject.FindGameObjectWithTag("game_info_object").GetComponent<game_information_script>();	
		
		// The death count key is the level name followed by _death.
		string deathParamName = string.Format("{0}_death", gInf.levelName);
		deathCount = PlayerPrefs.GetInt(deathParamName,0);
		
		pause = GameObject.FindGameObjectWithTag("pause").GetComponent<game_pause_script>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(!gInf.isGameOver&&!pause.enable)
		{
			bool useDefault = true;
			
			float nTime = defaultTime;
			
			// Replace normal dialog
			if(curTime<times.Length&&deathCount==0)
			{
				nTime = times[curTime];
				useDefault = false;
			}
			
			if(deathCount!=0)
			{
				curTime = -1;
			}
			
			if(counter<nTime)
			{
				counter+=Time.deltaTime;
			}
			else
			{			
				ShowDialog(curTime, useDefault, false,-1);
				
				counter = 0;
				curTime++;
			}
		}
	}
	
	public void ShowDialog(int id, bool useDefault, bool useSpecial, int specialId, bool useExclusive=false)
	{
		dil1.Open(-1,false,false,-1,false);
		dil2.Open(-1,false,false,-1,false);
		dil3.Open(-1,false,false,-1,false);
		dil4.Open(-1,false,false,-1,false);
		
		txtDil.Open(id, useDefault, useSpecial, specialId, useExclusive);
	}
	
	/// <summary>
	/// Counts txtDil as open while its x or y scale is non-zero.
	/// </summary>
	public bool IsOpened()
	{
		Vector3 tmpScale = txtDil.transform.localScale;
		return (tmpScale.x!=0||tmpScale.y!=0);
	}
}
