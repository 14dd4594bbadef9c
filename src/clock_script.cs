/*
 * Shows a time as minutes and seconds using two number displays and a separator. On its first
 * Update, it shows gInf.maxTime if needToSetMaxTime is set, and never repeats that. ShowNum and
 * HideNum toggle all three parts together.
 */
using UnityEngine;

public class clock_script : MonoBehaviour {
	
	public number_script minNum;
	public number_script secNum;
	public Transform delim;
	
	private game_information_script gInf;
	
	public bool needToSetMaxTime = true;
	
	private bool isMaxTimeSetted = false;
	
	// Use this for initialization
	void Start () {
		gInf = GameObject.FindGameObjectWithTag("game_info_object").GetComponent<game_information_script>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(needToSetMaxTime && !isMaxTimeSetted)
		{
			SetTime(gInf.maxTime);
			isMaxTimeSetted = true;
		}
	}
	
	public void SetTime(int seconds)
	{
		int min = seconds/60;
		// For example, 125 seconds gives 2 and 5, and anything from 6000 seconds up shows 99:59.
		int sec = seconds - (min*60);
		
		if(min>99)
		{
			min = 99;
			sec = 59;
		}
		
		minNum.SetNumber(min);
		secNum.SetNumber(sec);
	}
	
	public void ShowNum()
	{
		minNum.ShowNum();
		secNum.ShowNum();
		
		SpriteRenderer tmpSprite = delim.GetComponent<SpriteRenderer>();
		
		// Only alpha changes, so the separator keeps its colour across hide and show.
		Color tmpColor = new Color(tmpSprite.color.r, tmpSprite.color.g, tmpSprite.color.b,1);
		tmpSprite.color = tmpColor;
	}
	
	public void HideNum()
	{
		minNum.HideNum();
		secNum.HideNum();
		
		SpriteRenderer tmpSprite = delim.GetComponent<SpriteRenderer>();
		
		Color tmpColor = new Color(tmpSprite.color.r, tmpSprite.color.g, tmpSprite.color.b,0);
		tmpSprite.color = tmpColor;
	}
}
