/*
 * Runs the buy button for one skin item. Every frame it checks whether the stored count covers
 * itemPrice. A click while the item is affordable and the game is unpaused pays the price, marks
 * the item bought and enabled in PlayerPrefs, and has item re-read those flags. Hovering grows the
 * button by 0.1 and leaving shrinks it back.
 */
using UnityEngine;

public class skin_buy_script : MonoBehaviour {

const float scaleSpeed = 4;

private game_pause_script pause;

private skin_game_info_script gInf;
private float timeOutCounter;
private float currentScale;
private bool isEnable;
public skin_item_script item;

// Use this for initialization
	void Start ()
	{
	pause = GameObject.FindGameObjectWithTag("pause")
	.GetComponent<game_pause_script>();	
	
	gInf = GameObject.FindGameObjectWithTag("game_info_object")
	.GetComponent<skin_game_info_script>();
	
	isEnable = gInf.GetAntal() >= gInf.itemPrice;
	
	}
	
	void Update()
	{
	isEnable = gInf.GetAntal() >= gInf.itemPrice;
	}
	
	void OnMouseUp()
	{
		
		
		if (isEnable && !pause.enable)
		{
			// DecAntal has no lower bound of its own; the isEnable check is what keeps the count
			// from going below zero.
			gInf.DecAntal(gInf.itemPrice);
			
			// Keys are numbered from 1 while item ids start at 0.
			string str = "hero_item_"+(item.id+1)+"_buy";
			PlayerPrefs.SetInt(str,1);
			
			str = "hero_item_"+(item.id+1)+"_enable";
			PlayerPrefs.SetInt(str,1);
			
			
			item.Init();
		}
	}
	
	public float maxSize = 1;
	
	private bool isScaleUp = true;
	
	private enum buttonState
	{
	bsNone,
	bsBeforeOpening,
	bsOpening,
	bsOpen,
	bsHiding,
	bsHide
	}
private buttonState state;

	void OnMouseEnter()
	{
		if (!pause.enable)
		if (state != buttonState.bsHiding &&
		 state != buttonState.bsOpening)
		{
		
		Vector3 scale = transform.localScale;
		scale.x += 0.1f;
		scale.y += 0.1f;
		
		transform.localScale = scale;		
		}
	}
	
	void OnMouseExit()
	{
		if (!pause.enable)
		if (state != buttonState.bsHiding &&
		 state != buttonState.bsOpening)
		{
		Vector3 scale = transform.localScale;
		scale.x -= 0.1f;
		scale.y -= 0.1f;
		
		transform.localScale = scale;		
		}
	}
}
