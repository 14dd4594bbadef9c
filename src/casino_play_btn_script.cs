/*
 * Play button for the casino screen, run as a three-item slot round. A click spends one tick,
 * resets the items and fixes the outcome at once, but only when ticks remain and no round is
 * playing. Update then reveals the items one by one. A win shows item 0 on all three and calls
 * DecAntal with -40. Hovering grows the button by 0.1, and leaving or clicking shrinks it back.
 */
using UnityEngine;

public class casino_play_btn_script : MonoBehaviour {
	
	enum buttonState
	{
		bsNone,
		bsBeforeOpening,
		bsOpening,
		bsOpen,
		bsHiding,
		bsHide
	}
	
	const float scaleSpeed = 4.0f;
	
	public float maxSize = 1.0f;
	bool isScaleUp = true;
	public cas_item_script[] casItems;
	public int id;
	float stepTime = 0.4f;
	
	bool isUp = true;
	public casino_game_info_script gInf;
	
	game_pause_script pause;
	
	bool isEnable;
	
	float timeOutCounter;
	
	float  currentScale;
	
	buttonState state;
	
	bool isPlaying;
	int step;
	float stepCounter;
	bool isWin;
	
	public int fullsc;
	
	// Use this for initialization
	void Start () {
		pause = GameObject.FindGameObjectWithTag("pause").GetComponent<game_pause_script>();
		
		gInf = GameObject.FindGameObjectWithTag("game_info_object").GetComponent<casino_game_info_script>();
		isEnable = gInf.GetTick()>0;
	}
	
	void Update()
	{
		// Recomputed each frame, so clicks are ignored mid-round or once ticks run out.
		isEnable = (gInf.GetTick()>0) && (!isPlaying);
		
		if(isPlaying)
		{
			// Step 0 sets the first item at once and steps 1 and 2 each wait stepTime, so a round
			// lasts about 0.8 s.
			if(step==0)
			{
				if(isWin)
				{
					casItems[0].SetItemActive(0);
				}
				else
				{
					casItems[0].SetItemActive(Random.Range(0,5));
				}
				
				step = 1;
			}
			else if(step==1)
			{
				if(stepCounter<stepTime)
				{
					stepCounter+= Time.deltaTime;
				}
				else
				{
					if(isWin)
					{
						casItems[1].SetItemActive(0);
					}
					else
					{
						casItems[1].SetItemActive(Random.Range(0,5));
					}
					step = 2;
					stepCounter = 0;	
				}
			}
			else if(step==2)
			{
				if(stepCounter<stepTime)
				{
					stepCounter+= Time.deltaTime;
				}
				else
				{
					
					if(isWin)
					{
						casItems[2].SetItemActive(0);
						
						gInf.DecAntal(-40);
					}
					else
					{
						// The range 1 to 4 keeps a losing third item off 0, so a loss never shows
						// three 0 items.
						casItems[2].SetItemActive(Random.Range(1,5));
					}
					step = 0;
					stepCounter = 0;	
					
					isPlaying = false;
				}
			}
		}
	}

	
	void OnMouseUp()
	{
		if(isEnable&&!pause.enable)
		{
			casItems[0].Reset();
			casItems[1].Reset();
			casItems[2].Reset();
			
			gInf.DecTick(1);
			
			isPlaying = true;
			step = 0;
			stepCounter = 0;
			
			int sc=0;
			// Sums the saved best scores of levels 1 to 25.
			for(int i=1;i<26;i++)
			{
				string levelScoreParamName = string.Format("level_{0}_best_score", i);
				
				sc+=PlayerPrefs.GetInt(levelScoreParamName, 0);
			}
			
			int outPercent = 30;
			// Integer division adds one percent per full 2500 points; for example, a total of
			// 26000 gives 30 + 10 = 40.
			outPercent+=Mathf.RoundToInt(sc/2500);
			// Random.Range(1,100) returns 1 to 99, so a 40 percent chance wins on 40 of the 99
			// values.
			int rand = Random.Range(1, 100);
			
			if(rand<=outPercent)
			{
				isWin = true;
			}
			else
			{
				isWin = false;
			}
			
			if(!isWin)
			{
				// Max fail count 
				
				int failCount = PlayerPrefs.GetInt("lose_count", 0);
				failCount++;
				
				fullsc = failCount;
				
				// After seven stored losses in a row, the next loss becomes a win, which resets
				// the count; fullsc receives the incremented count.
				if(failCount>7)
				{
					isWin = true;
				}
				else
				{
					PlayerPrefs.SetInt("lose_count", failCount);
				}
			}
			
			if(isWin)
			{
				PlayerPrefs.SetInt("lose_count", 0);
			}
		}
		if(isUp == false&&state!=buttonState.bsOpening&&state!=buttonState.bsHiding)
		{
			isUp = true;
			Vector3 tmpLocalScale = transform.localScale;
			tmpLocalScale.x -= 0.1f;
			tmpLocalScale.y -= 0.1f;
			transform.localScale = tmpLocalScale;
		}
	}

	void OnMouseEnter()
	{
	    
		if(isUp&&state!=buttonState.bsOpening&&state!=buttonState.bsHiding)
		{
			isUp = false;
			Vector3 tmpLocalScale = transform.localScale;
			tmpLocalScale.x += 0.1f;
			tmpLocalScale.y += 0.1f;
			transform.localScale = tmpLocalScale;
		}
	}

	void OnMouseExit()
	{
		if(isUp==false&&state!=buttonState.bsOpening&&state!=buttonState.bsHiding)
		{
			isUp = true;
			
			Vector3 tmpLocalScale = transform.localScale;
			tmpLocalScale.x -= 0.1f;
			tmpLocalScale.y -= 0.1f;
			transform.localScale = tmpLocalScale;
		}
	}
}
