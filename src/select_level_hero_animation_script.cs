/*
 * Runs a breathing loop counted in frames. After headAnimationTime unpaused seconds, head rises
 * and body rises and grows for movingCount + 1 frames. Then both fall and shrink for the same
 * number of frames, and the wait restarts. Start shows the stored equipment the same way the other
 * hero scripts do.
 */
using UnityEngine;

public class select_level_hero_animation_script : MonoBehaviour {

	public Transform head;
	public Transform[] items;
	
	private int movingCounter;
	
	public float headAnimationTime = 2;
	
	public int movingCount = 5;
	
	public float headMin = 0;
	
	public float headSpeed = 0;
	
	private float headCounter;
	
	private bool isHeadUp = true;
	
	// body
	public Transform body;
	public float bodySpeed = 0;
	public float bodyMin = 0;
	
	private game_pause_script pause;
	
	// Use this for initialization
	void Start ()
	{
	
	// pause controller
	pause = GameObject.FindGameObjectWithTag("pause")
	.GetComponent<game_pause_script>();
	
	        	
				bool buy = false;
				bool enable = false;
				
				string str = string.Empty;
				
				for (int i=1;i<8;i++)
				{
				// ckecking buy
				 
				str = "hero_item_"+i+"_buy";
				
				buy = PlayerPrefs.GetInt(str,0)!=0;
				 
				// checking enabling
				str = "hero_item_"+i+"_enable";
				
				enable = PlayerPrefs.GetInt(str,0)!=0;
				
				if (buy && enable)
				items[i-1].active = true;
				}

	}
	
	// Update is called once per frame
	void Update () {
	
	
	// if pause is enable, stop moving
	if (!pause.enable)
	{
	// checking counter
	if (headCounter < headAnimationTime)
	{
	headCounter += Time.deltaTime;
	}
	else
	{
	
	
	Vector3 pos = head.position;
	Vector3 scale = body.localScale;
	Vector3 bPos = body.position;
	
	if (isHeadUp)
	{
	pos.y += Time.deltaTime * headSpeed;
	bPos.y += Time.deltaTime * bodySpeed / 2;
	
	movingCounter ++;
	// The counter reaches movingCount + 1 before this test passes, so with movingCount at 5 there
	// are six frames up and six frames down.
	if (movingCounter > movingCount)
	{
	movingCounter = 0;
	isHeadUp = false;
	}

	scale.x += Time.deltaTime * bodySpeed;
	scale.y += Time.deltaTime * bodySpeed;
	
	}
	else
	{
	// Nothing clamps head or body here. Each phase ends on frame count alone, and its offsets are
	// sums of per-frame Time.deltaTime.
	pos.y -= Time.deltaTime * headSpeed;
	bPos.y -= Time.deltaTime * bodySpeed / 2;
	
	scale.x -= Time.deltaTime * bodySpeed;
	scale.y -= Time.deltaTime * bodySpeed;
	
	movingCounter ++;
	if (movingCounter > movingCount)
	{
	movingCounter = 0;
	isHeadUp = true;
	
	headCounter = 0;
	
	}
	
	}

	
	// setting params
	
	
	head.position = pos;
	body.localScale = scale;
	body.position = bPos;
	
	}
	}
	}
}
