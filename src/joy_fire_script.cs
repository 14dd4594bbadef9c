/*
 * Fire stick. While a shot cools down over gInfo.fireSpeed seconds, the object turns one full
 * circle to show progress. Once it is ready, the first touch inside any button square fires a hero
 * shot from the hero's position in that button's direction and restarts the cooldown.
 */
using UnityEngine;

public class joy_fire_script : MonoBehaviour {
	
	public Transform[] buttons;
	public float buttonSize = 0.7f;
	public Transform hero;
	public hero_wizbang_script prefabWizbang;
	
	private game_information_script gInfo;
	private game_pause_script pause;
	
	private float fireCounter = 0;
	private float angle=0;
	
	void Start () {
		gInfo=GameObject.FindGameObjectWithTag("game_info_object").GetComponent<game_information_script>();
		pause=GameObject.FindGameObjectWithTag("pause").GetComponent<game_pause_script>();
	}

	void Update () {
	if(!pause.enable && !gInfo.isGameOver)
		{
			if(fireCounter<gInfo.fireSpeed)
			{
				fireCounter+=Time.deltaTime;
					// The angle is the cooled fraction of a turn: with fireSpeed 1 and 0.25 s
					// elapsed it is 90 degrees.
					angle=360*fireCounter/gInfo.fireSpeed;
					Rotate();
			}else{
				angle=0;
				Rotate();
			Touch[] touches = Input.touches;
			Vector3 touchPos = new Vector3();
			Vector3 buttonPos= new Vector3();
			
			bool isTouchButton=false;
			for(int i=0;i<Input.touchCount;i++)
				{
					touchPos=touches[i].position;
					touchPos = Camera.main.ScreenToWorldPoint(touchPos);
					touchPos.z=-9;
				for(int j=0; j<buttons.Length; j++)
					{
						buttonPos = buttons[j].position;
					if(touchPos.x>=buttonPos.x-buttonSize/2 && touchPos.x<=buttonPos.x+buttonSize/2
							&& touchPos.y>=buttonPos.y-buttonSize/2
							&& touchPos.y<=buttonPos.y+buttonSize/2)
							{
								isTouchButton=true;
								fireCounter=0;
								Vector3 p=hero.position;
								p.z=-9;
								hero_wizbang_script shot=Instantiate(prefabWizbang, p, prefabWizbang.transform.rotation) as hero_wizbang_script;
								// The button index sets the direction in 90-degree steps, so
								// buttons 0 to 3 fire at 0, 90, 180 and 270 degrees.
								shot.SetStartParams(hero.position, j*90, gInfo.wSpeed, gInfo.wDamage);
							break;
						}
					}
					if(isTouchButton)
					break;
				}
			}

		}
	}

	void Rotate()
	{
		Quaternion  targetRotation = Quaternion.Euler(0,0,angle);
		transform.rotation=targetRotation;
	}
}
