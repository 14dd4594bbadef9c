/*
 * Runs a level's round. While playing, it counts unpaused time, drives the clock and ends the
 * round through StartGameOver when a countdown runs out. Afterwards it fades in a dark frame and
 * shows the replay and next controls. On a win it reveals time, score, stars and best score in
 * timed steps. Star count, best score and death count are kept per level in PlayerPrefs under keys
 * prefixed with levelName, and other scripts read fireSpeed, wSpeed, wDamage and isGameOver from
 * it.
 */
using UnityEngine;

public class game_information_script : MonoBehaviour {

	public string levelName;
	public bool isGameOver;
	public bool isWin;
	public int scorePerSecond=50;
	public int maxWinScore=99999;
	public hero_script hero;
	[Space(10)]
	public Transform darkFrame;
	public button_script replayButton;
	public dialog_script replayDialog;
	public clock_script clock;
	public button_script nextButton;
	public dialog_script nextDialog;
	public bool isFinal;
	[Space(10)]
	public float showNumbersTime=1.7f;
	public dialog_script bigFrame;
	public dialog_script timeLabel;
	public dialog_script scoreLabel;
	public dialog_script bestLabel;
	public dialog_script emStar1;
	public dialog_script emStar2;
	public dialog_script emStar3;
	public dialog_script emStar4;
	public dialog_script emStar5;
	public clock_script clockSc;
	public number_script scoreValue;
	public number_script bestValue;
	public star_script prefabStar;
	public Vector3 [] starsPositions;
	public int maxLevelScore=1000;
	public int minTime=10;
	public int maxTime=60;
	public int levelScore=300;
	public float showScoreNumTime=1.8f;
	public float showBestNumTime=1.9f;
	[Space(10)]
	public Transform antalObj;
	public bool isAllwaysWin;
	[Space(10)]
	public float fireSpeed=1;
	public int wDamage=1;
	public float wSpeed=9;
	[Space(10)]
	public bool isGateOpen=true;
	[Space(10)]	
	public bool isDecTime=true;
	
	private float darkTransparent;
	private float darkTransparentInc=0.05f;
	private float counter;

	// times for number appear
	
	private float numbersCounter = 0;	
	private bool numbersIsVisible=false;

	// stars param

	private star_script[] stars;
	private bool isStarsCreations=false;
	private int maxStarsCount = 0;
	private int curStarsCount=0;
	private float createStarCounter=0;
	private float createStarTime = 0.3f;

	public int deathCount;
	public hero_dialog_script heroDialog;
	
	// fire
	public Transform fireControl;
	public bool canFire=false;
	
	private banners_script banners;
	private game_pause_script pause;
	private sound_script music;
	public screensaver_script ssObject;
	
	private bool isBannerShowWin=false;
	// Use this for initialization
	void Start () {
		pause=GameObject.FindGameObjectWithTag("pause").GetComponent<game_pause_script>();
		music=GameObject.FindGameObjectWithTag("music").GetComponent<sound_script>();
		ssObject=GameObject.FindGameObjectWithTag("screensaver").GetComponent<screensaver_script>();
		banners=GameObject.FindGameObjectWithTag("banners").GetComponent<banners_script>();
		banners.HideBanners();
		
		string key="sound_enable";
		// Music plays only when the saved sound_enable flag is non-zero, and a missing key counts
		// as off.
		if(PlayerPrefs.GetInt(key,0)!=0)
		music.Play();
		else
		music.Stop();
		
		
		key=string.Format("{0}_death",levelName);
		deathCount=PlayerPrefs.GetInt(key,0);
		
		//Transparent at 0
		SetDarkFrameTransparent(0f);
		
		//close dialog windows
		replayButton.enabled=false;
		// Hiding means zero x and y scale plus a disabled component; EnableDialog only re-enables
		// the component.
		Vector3 s=new Vector3(0f, 0f, 1f);
		replayButton.transform.localScale=s;
		DisableDialog(replayDialog);
		nextButton.enabled=false;
		nextButton.transform.localScale=s;
		DisableDialog(nextDialog);
		DisableDialog(bigFrame);
		DisableDialog(timeLabel);
		DisableDialog(scoreLabel);
		DisableDialog(bestLabel);
		DisableDialog(emStar1);
		DisableDialog(emStar2);
		DisableDialog(emStar3);
		DisableDialog(emStar4);
		DisableDialog(emStar5);

		clockSc.HideNum();
		numbersIsVisible=false;

		scoreValue.SetNumber(0);
		scoreValue.HideNum();
		bestValue.SetNumber(0);
		bestValue.HideNum();
	}

	void DisableDialog(dialog_script ds)
	{
		ds.enabled=false;
		Vector3 s=new Vector3(0f, 0f, 1f);
		ds.transform.localScale=s;
	}

	void EnableDialog(dialog_script ds)
	{
		if(!ds.enabled)
		ds.enabled=true;
	}
	
	// Update is called once per frame
	void Update () {
		
		
		if(isGameOver)
		{
		
			if(!replayButton.enabled)
				replayButton.enabled=true;
			if(!replayDialog.enabled)
				replayDialog.enabled=true;
			if(!nextButton.enabled)
				nextButton.enabled=true;
			if(!nextDialog.enabled)
				nextDialog.enabled=true;
			
			if(darkTransparent<1)
			{
					// Uses a fixed 0.05 step per frame, so full opacity comes after about 20
					// frames whatever the frame time.
					darkTransparent+=darkTransparentInc;
					SetDarkFrameTransparent(darkTransparent);
			}
			
			// if hero is win
			if(isWin)
			{
				// show bunners
				if(!isBannerShowWin)
				{
				if(!isAllwaysWin)
				banners.ShowBanners();
				isBannerShowWin=true;
				
				// add antal
			var val=Random.Range(1,100);
			if(val<=3)
			{
				var k=PlayerPrefs.GetInt("antal_count",0);
				k++;
				PlayerPrefs.SetInt("antal_count",k);
				antalObj.active=true;
			}				
				
				}
				bool isOpenWin=true;
				// The first win of the final level opens the end scene instead of the result
				// window, and the saved flag stops that from happening again.
				if(isFinal)
				{
					var key="is_end_shown";
					if(PlayerPrefs.GetInt(key,0)==0)
					{
						PlayerPrefs.SetInt(key,1);
						ssObject.Open("end",-1);
						isOpenWin=false;
					}
				}
				if(isOpenWin)
				{
				CreateStars();
				clockSc.SetTime((int)counter);
				EnableDialog(bigFrame);
				EnableDialog(timeLabel);
				EnableDialog(scoreLabel);
				EnableDialog(bestLabel);
				EnableDialog(emStar1);
				EnableDialog(emStar2);
				EnableDialog(emStar3);
				EnableDialog(emStar4);
				EnableDialog(emStar5);
				
				if(!numbersIsVisible)
				{
					// numbersCounter keeps growing through all three thresholds. With the
					// defaults, the time shows after 1.7 s, the score after 1.8 s and the best
					// score after 1.9 s of the win window.
					if(numbersCounter<showNumbersTime)
					numbersCounter+=Time.deltaTime;
					else							
					{
						// time show
							clockSc.ShowNum();
						if(numbersCounter<showScoreNumTime)
						numbersCounter+=Time.deltaTime;
						else
						{
							// score show
							int curScore=GetScore();
							
							scoreValue.SetNumber(curScore);
							scoreValue.ShowNum();
							
							// stars
							isStarsCreations=true;
							
							// Splits the range above levelScore into five bands and rounds a
							// partial band up. With 1000 and 300, stepScore is 140, so a score of
							// 650 gives 350/140 = 2 plus a remainder, which makes 3 stars. A score
							// at or below levelScore still gets 1 star.
							int stepScore=(maxLevelScore-levelScore)/5;
							maxStarsCount= (curScore-levelScore)/stepScore;
							if(curScore-levelScore>stepScore*maxStarsCount && maxStarsCount<5)
							maxStarsCount++;
							else if(maxStarsCount<1)
							maxStarsCount=1;
							// max 5 stars
							if(maxStarsCount>5)
								maxStarsCount=5;
							stars=new star_script[maxStarsCount];
							// save stars
							string keyStar=string.Format("{0}_stars",levelName);
							int curSavedStars=PlayerPrefs.GetInt(keyStar,0);
							// Only a higher star count overwrites the saved one.
							if(maxStarsCount>curSavedStars)
							PlayerPrefs.SetInt(keyStar,maxStarsCount);
							
							if(numbersCounter<showBestNumTime)
							numbersCounter+=Time.deltaTime;
							else
							{
								// best score
								string key=string.Format("{0}_best_score",levelName);
								int vl=PlayerPrefs.GetInt(key,0);
								if(curScore>vl)
								{
									vl=curScore;
									PlayerPrefs.SetInt(key,vl);
								}
			
								bestValue.SetNumber(vl);
								bestValue.ShowNum();
								
								numbersIsVisible=true;
						
			
							}
						}
					
					}
				}
				}
			}
			
		}else
		{
		if(!pause.enable)
		{
			// The clock updates only when the whole-second part of counter changes. With
			// isDecTime, the clock shows maxTime minus elapsed seconds, and second 61 with maxTime
			// 60 ends the round.
			var startSec=(int)counter;
			counter+=Time.deltaTime;
			if(startSec!=(int)counter)
			{
				if(isDecTime)
				{
					if(maxTime-(int)counter<0)
					StartGameOver();
					else
					clock.SetTime(maxTime-(int)counter);
				}else
				{
					clock.SetTime((int)counter);
				}
			}
			
			
		}
		}
	}


	int GetScore()
	{
		int score=0;
		if(isAllwaysWin)
		{
			// Scores seconds times scorePerSecond, capped at maxWinScore: 30 s at 50 gives 1500.
			int destTime=(int)counter;
			score=destTime*scorePerSecond;
			if(score>maxWinScore)
			score=maxWinScore;
		}else
		{
			
			// destroyed time
			int destTime=(int)counter;
			
			// time less min time
			if(destTime<=minTime)
			score=maxLevelScore;
			else
			{
				destTime-=minTime;
				int maxDestTime=maxTime-minTime;
				int destScoreForSec=(maxLevelScore-levelScore)/maxDestTime;
				score=maxLevelScore-destScoreForSec*destTime;
			}
		}
		return score;
	}

	public void SetDarkFrameTransparent(float transparent)
	{
		SpriteRenderer rend_dark=darkFrame.gameObject.GetComponent<SpriteRenderer>();
		Color c=new Color(rend_dark.color.r,rend_dark.color.g,rend_dark.color.b, transparent);
		rend_dark.color=c;
	}

	public void StartGameOver()
	{
		deathCount++;
		string key=string.Format("{0}_death",levelName);
		PlayerPrefs.SetInt(key,deathCount);
		banners.ShowBanners();
		// Integer division makes this true only on multiples of four, so the hero dialog opens on
		// every fourth death unless it is already open.
		if(deathCount/4*4==deathCount && !heroDialog.IsOpened())
		heroDialog.ShowDialog(-1, false, true, -1, false);
		isGameOver=true;
		// In isAllwaysWin mode, ending the round this way counts as a win.
		if(isAllwaysWin)
		isWin=true;
		hero.StartEnd();
	}

	/// <summary>
	/// Called every frame of the win window, but it spawns stars only after the score step sets
	/// isStarsCreations. It places one star every 0.3 s at starsPositions offset by this object's x
	/// and y, stopping at maxStarsCount.
	/// </summary>
	void CreateStars()
	{
		if(isStarsCreations)
		{
		if(createStarCounter<createStarTime)
		createStarCounter+=Time.deltaTime;
		else
		{
			Vector3 v=starsPositions[curStarsCount];
			v.x+=transform.position.x;
			v.y+=transform.position.y;
			stars[curStarsCount]=Instantiate(prefabStar, v, prefabStar.transform.rotation) as star_script;
			createStarCounter=0;
			curStarsCount++;
			if(curStarsCount==maxStarsCount)
			isStarsCreations=false;
		}
		}
	}
	
	public void StartFire()
	{
		fireControl.active=true;
		canFire=true;
	}
	
	void OnDestroy()
	{
		// Banners shown during the round are hidden again when this object is destroyed.
		banners.HideBanners();
	}
}
