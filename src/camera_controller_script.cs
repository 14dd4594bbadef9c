/*
 * Drives the gameplay camera and player input each frame while the game is unpaused and not over.
 * After a 0.1 second start delay, the camera eases toward the hero within fixed borders. It drags
 * the joystick, fire button, screensaver, info, level, clock and health objects along at fixed
 * offsets. A press or touch away from the joystick either shoots at an enemy under it, limited by
 * fireTime against gInf.fireSpeed, or moves the hero there when the joystick is off. fireTime is
 * public, and fire_state_script reads it for its reload bar.
 */
using UnityEngine;

public class camera_controller_script : MonoBehaviour 
{
	
	private Vector2 worldPoint;
	
	public hero_script hero;
	public float deltaHeroY=0.3f;
	/// <summary>
	/// Half-side of the square hit box around each enemy, which decides whether a press counts as a
	/// shot.
	/// </summary>
	public float enRadius = 0.4f;
	public Transform[] enemys;
	public bool followHero;
	public bool followX = true;
	public bool followY = true;
	public float followXBorder = 2.5f;
	public float followYBorder = 3.0f;
	
	public Transform gameInfo;
	public Transform levelInfo;
	public Transform clockObj;
	public Transform screenSaver;
	public Transform healthObj;
	public Transform fireControl;
	public float fireTime;
	public Transform joyControl;
	public hero_wizbang_script prefabWizbang;
	private game_information_script gInf;
	
	private bool isUsingJoy;
	
	private game_pause_script pause;
	
	private bool isUseMultiTouch;
	
	// Use this for initialization
	void Start () 
	{
		pause = GameObject.FindGameObjectWithTag("pause").GetComponent<game_pause_script>();
		gInf = GameObject.FindGameObjectWithTag("game_info_object").GetComponent<game_information_script>();
		// Get information about joystick
		string buttonParamName = "joystick_enable";
		// A stored 1 under joystick_enable shows the joystick and turns off tap-to-move.
		isUsingJoy = (PlayerPrefs.GetInt(buttonParamName,0)==1);
		
		joyControl.active = isUsingJoy;
		
		// When is_debug is stored as non-zero, only the held mouse button produces input;
		// otherwise touches are scanned as well.
		isUseMultiTouch = (PlayerPrefs.GetInt("is_debug",0)==0);
	}
	
	float delay=0.1f;
	
	float runCounter=0;
	// Update is called once per frame
	void Update () 
	{
		if(!pause.enable&&!gInf.isGameOver)
		{
			// The delay counter only advances on unpaused frames, so following and input begin
			// after 0.1 s of actual play.
			if(runCounter<delay)
			{
				runCounter+=Time.deltaTime;
				return;
			}
			
			if(followHero)
			{
				Vector2 heroPos = hero.transform.position;
				Vector3 tmpPos = new Vector3(0,0,-10);
				
				if(followX)
				{
					// Camera x follows hero x between 0 and followXBorder, clamps at the border,
					// and stays at 0 when the hero is left of 0; for example, hero x 3.1 with
					// border 2.5 gives 2.5.
					if((heroPos.x>=0)&&(heroPos.x<=followXBorder))
					{
						tmpPos.x = heroPos.x;
					}
					else if(heroPos.x>followXBorder)
					{
						tmpPos.x = followXBorder;
					}
				}
				
				if(followY)
				{
					// Camera y stays one unit below the hero, is 0 for hero y under 1, and clamps
					// at followYBorder; for example, hero y 2.0 gives 1.0.
					if((heroPos.y>=1)&&(heroPos.y<=followYBorder+1))
					{
						tmpPos.y = heroPos.y-1;
					}
					else if(heroPos.y>followYBorder+1)
					{
						tmpPos.y = followYBorder;
					}
				}
				
				if((transform.position.x!=tmpPos.x)||(transform.position.y!=tmpPos.y))
				{
					// A Lerp factor of deltaTime*5 closes about a twelfth of the gap per frame at
					// 60 fps, so the camera and HUD ease in rather than snap.
					transform.position = Vector3.Lerp(transform.position,tmpPos,Time.deltaTime*5);
					
					Vector3 tmpPos2 = new Vector3();
					
					if(isUsingJoy)
					{
						tmpPos2 = tmpPos;
						// The joystick targets the camera target offset by -1.7 in x and +0.6 in
						// y, keeping its own z.
						tmpPos2.x -= 1.7f;
						tmpPos2.y += 0.6f;
						tmpPos2.z = joyControl.position.z;
						joyControl.position = Vector3.Lerp(joyControl.position,tmpPos2,Time.deltaTime*5);
					}
					
					// set fire control
					if(fireControl!=null)
					{
						tmpPos2 = tmpPos;
						tmpPos2.x += 2.3f;
						tmpPos2.y -= 4.0f;
						tmpPos2.z = fireControl.position.z;
						fireControl.position = Vector3.Lerp(fireControl.position,tmpPos2,Time.deltaTime*5);
					}
					
					tmpPos.z = screenSaver.position.z;
					screenSaver.position = Vector3.Lerp(screenSaver.position,tmpPos,Time.deltaTime*5);
					
					tmpPos.z = gameInfo.position.z;
					gameInfo.position = Vector3.Lerp(gameInfo.position,tmpPos,Time.deltaTime*5);
					
					// tmpPos changes cumulatively from here on. Level info sits at +0.4, -4.0, the
					// clock 0.2 lower, and health 1.0 above the clock, at +0.4, -3.2.
					tmpPos.x+=0.4f;
					tmpPos.y-=4.0f;
					tmpPos.z = levelInfo.position.z;
					levelInfo.position = Vector3.Lerp(levelInfo.position,tmpPos,Time.deltaTime*5);
					
					tmpPos.y-=0.2f;
					tmpPos.z = clockObj.position.z;
					clockObj.position = Vector3.Lerp(clockObj.position,tmpPos,Time.deltaTime*5);
					
					if(healthObj!=null)
					{
						tmpPos.y+=1.0f;
						tmpPos.z = healthObj.position.z;
						healthObj.position = Vector3.Lerp(healthObj.position,tmpPos,Time.deltaTime*5);
					}
				}
			}
			
			bool mouseCheck = false;
			if((Input.GetMouseButton(0))||isUseMultiTouch)
			{
				
				// A held mouse button takes priority; otherwise the first touch outside the
				// joystick zone becomes worldPoint.
				if(Input.GetMouseButton(0))
				{
					worldPoint = Camera.main.ScreenToWorldPoint(Input.mousePosition);
					float tmpX = worldPoint.x - joyControl.position.x;
					// Subtracting joystick y and adding 5.1 measures distance from a point 5.1
					// below the joystick. Presses within 1.1 of that point count as joystick input
					// and are ignored here.
					float tmpY = worldPoint.y - joyControl.position.y + 5.1f;
					
					float dist = Mathf.Sqrt((tmpX*tmpX)+(tmpY*tmpY));
					
					mouseCheck = (dist>1.1f);
				}
				else 
				{
					Touch[] touches = Input.touches;
					for (int i=0;i<Input.touchCount;i++)
					{
						Vector3 tmpPos = touches[i].position;
						tmpPos = Camera.main.ScreenToWorldPoint(tmpPos);
						
						tmpPos.z = -9.0f;
						
						float tmpX = tmpPos.x - joyControl.position.x;
						float tmpY = tmpPos.y - joyControl.position.y + 5.1f;
						
						float dist = Mathf.Sqrt((tmpX*tmpX)+(tmpY*tmpY));
						
						if(dist>1.1f)
						{
							worldPoint = tmpPos;
							mouseCheck = true;
							break;
						}
					}
				}
			}
			
			if(mouseCheck)
			{
				if(gInf.canFire)
				{
					bool isFire = false;
					
					// In joystick mode, every current touch is tested against the enemies, not
					// just the touch chosen above.
					if(joyControl!=null&&joyControl.active)
					{
						Touch[] touches = Input.touches;
						for (int i=0;i<Input.touchCount;i++)
						{
							Vector3 tmpPos = touches[i].position;
							tmpPos = Camera.main.ScreenToWorldPoint(tmpPos);
							
							tmpPos.z = -9.0f;
							
							foreach(Transform enemy in enemys)
							{
								if(enemy!=null)
								{
									base_enemy_script enInfo = enemy.GetComponent<base_enemy_script>();
									if(enInfo!=null)
									{
										// Frozen, dead or destroyed enemies are skipped, and a hit
										// needs the point strictly inside the square of half-side
										// enRadius around the enemy.
										if(!enInfo.isFreeze)
										{
											if(enInfo.isAlive==true)
											{
												Vector3 enPos = enemy.position;
												
												if((tmpPos.x<enPos.x+enRadius)&&(tmpPos.x>enPos.x-enRadius)
												 &&(tmpPos.y<enPos.y+enRadius)&&(tmpPos.y>enPos.y-enRadius))
												{
													isFire = true;
													
													// A hit during reload still sets isFire, so that
													// press neither shoots nor moves the hero.
													if(Time.time-fireTime>gInf.fireSpeed)
													{
														fireTime = Time.time;
														
														Vector3 tmpPos1 = hero.transform.position;
														tmpPos1.z = -9.0f;
														hero_wizbang_script tmpBullet = Instantiate(prefabWizbang, tmpPos1, prefabWizbang.transform.rotation) as hero_wizbang_script;
														// The bullet gets 360 minus GetAngle, which turns
														// the counter-clockwise heading into a clockwise
														// one.
														tmpBullet.SetStartParams(hero.transform.position, 360.0f-GetAngle(enPos), gInf.wSpeed,gInf.wDamage);
													}
													
													break;
												}
											}
										}
									}
								}
							}
							
							if(isFire)
							{
								break;
							}
						}
					}
					else
					{
						foreach(Transform enemy in enemys)
						{
							if(enemy!=null)
							{
								base_enemy_script enInfo = enemy.GetComponent<base_enemy_script>();
								if(enInfo!=null)
								{
									if(!enInfo.isFreeze)
									{
										if(enInfo.isAlive==true)
										{
											Vector3 enPos = enemy.position;
											
											if((worldPoint.x<enPos.x+enRadius)&&(worldPoint.x>enPos.x-enRadius)
											 &&(worldPoint.y<enPos.y+enRadius)&&(worldPoint.y>enPos.y-enRadius))
											{
												isFire = true;
												
												if(Time.time-fireTime>gInf.fireSpeed)
												{
													fireTime = Time.time;
													
													Vector3 tmpPos = hero.transform.position;
													tmpPos.z = -9.0f;
													hero_wizbang_script tmpBullet = Instantiate(prefabWizbang, tmpPos, prefabWizbang.transform.rotation) as hero_wizbang_script;
													tmpBullet.SetStartParams(hero.transform.position, 360.0f-GetAngle(enPos), gInf.wSpeed,gInf.wDamage);
												}
												
												break;
											}
										}
									}
								}
							}
						}
					}
					
					// A press that hits no enemy moves the hero to the press point raised by
					// deltaHeroY, unless the joystick is on.
					if(!isFire)
					{
						if(!isUsingJoy)
						{
							Vector3 movePoint = worldPoint;
							movePoint.y +=deltaHeroY;
							hero.MoveTo(movePoint);
						}
					}
				}
				else 
				{
					if(!isUsingJoy)
					{
						Vector3 movePoint = worldPoint;
						movePoint.y +=deltaHeroY;
						hero.MoveTo(movePoint);
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Heading from hero to enemy in degrees, with 0 straight up and increasing counter-clockwise:
	/// left is 90, down 180 and right 270. Identical positions give 0.
	/// </summary>
	float GetAngle(Vector3 enemyPos)
	{
		float getAngle = 0;
		
		float deltaX = enemyPos.x - hero.transform.position.x;
		float deltaY = enemyPos.y-hero.transform.position.y;
		
		if((deltaX!=0)||(deltaY!=0)) 
		{
			if(deltaX==0) 
			{
				if(deltaY>0) 
				{
					getAngle = 0;
				} 
				else 
				{
					getAngle = 180;
				}
			} 
			else if(deltaY==0) 
			{
				if(deltaX>0) 
				{
					getAngle = 270;
				} 
				else 
				{
					getAngle = 90;
				}
			} 
			else
			{
				// The atan of dx/dy is corrected per quadrant; for example, dx 1, dy 1 gives 45
				// and then 315, while dx -1, dy -1 gives 45 and then 135.
				float tgA = deltaX/deltaY;
				
				getAngle = Mathf.Atan(tgA)*Mathf.Rad2Deg;
				if(deltaX<0 && deltaY>0) 
				{
					getAngle = -getAngle;
				}
				else if((deltaX<0 && deltaY<0)|| (deltaX>0 && deltaY<0))
				{
					getAngle = 180-getAngle;
				}
				else if(deltaX>0 && deltaY>0)
				{
					getAngle = 360-getAngle;
				}
			}
		}
		
		return getAngle;
	}
	
}
