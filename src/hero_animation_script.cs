/*
 * Moves the object along x in up to 15 stepping cycles after an initial TIME_OUT delay. In each
 * cycle right_neg slides forward, then the object advances while right_neg and left_neg are pulled
 * back, then left_neg slides forward again. Every limit is an x offset from the object's own
 * position. Breath runs a separate timed rise and fall on head and body, and nothing updates while
 * the pause object reports a pause.
 */
using UnityEngine;

public class hero_animation_script : MonoBehaviour {

	
	public Transform right_neg;	
	public Transform left_neg;
	public Transform body;
	public Transform arms;
	public Transform head;
	
	public Transform glas;
	public Transform brov;

	
	public float MOVING_SPEED = 0.6f;
	
	const float RIGHT_NEG_START_POS = 0.35f;
	const float LEFT_NEG_START_POS = -0.25f;
	const float RIGHT_NEG_END_POS = 0.48f;
	
	public float TIME_OUT = 1f;
	
	private float time_out_counter;
	
	private int stepsCount = 15;
	
	private enum moving_state
	{
	msStop,msMoveRightNeg,msMoveBody,msMoveLeftNeg,msDone
	}
	private moving_state  state;
	
	public float headAnimationTime = 2;
	
	public float headMax = 0;
	public float headMin = 0;
	
	public float headSpeed = 0;
	
	private float headCounter;
	
	private bool isHeadUp = true;
	
	// body
	public float bodySpeed = 0;
	public float bodyMin = 0;
	
	private game_pause_script pause;
	
	public Transform[] items;
	
	// Use this for initialization
	void Start ()
	{
	// pause controller
	pause = GameObject.FindGameObjectWithTag("pause")
	.GetComponent<game_pause_script>();
	
	bool buy = false;
	bool enable = false;
	
	string str = string.Empty;
	
			// Keys run from 1 to 7 while items is indexed from 0, so items needs seven entries. An
			// item is shown only when both of its stored flags are nonzero.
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
	
	// The delay is spent only once, because state never returns to msStop.
	if (time_out_counter < TIME_OUT)
	time_out_counter += Time.deltaTime;
	else
		if (state == moving_state.msStop)
		state = moving_state.msMoveRightNeg;
	

		
	Vector3 pos = new Vector3();
		
	if (state == moving_state.msMoveRightNeg)
	{
	
	pos = right_neg.position;

	pos.x += Time.deltaTime * MOVING_SPEED;
	
	if (pos.x >= RIGHT_NEG_END_POS + transform.position.x)
	{
	pos.x = RIGHT_NEG_END_POS + transform.position.x;
	
	state = moving_state.msMoveBody;
	
	}
	
	right_neg.position = pos;
	}
	else
	
	if (state == moving_state.msMoveBody)
	{
		float v = Time.deltaTime * MOVING_SPEED;


	pos = right_neg.position;
	
	pos.x -= v;

	if (pos.x <= RIGHT_NEG_START_POS + transform.position.x)
	{
		
		// Shrink v by the overshoot so that left_neg moves exactly as far as right_neg really did:
		// with an offset of 0.35, right_neg at 0.37 and v of 0.05, right_neg reaches 0.32, the
		// overshoot is 0.03, and left_neg moves 0.02.
		float  delta = transform.position.x + RIGHT_NEG_START_POS - pos.x;
		
		v -= delta;
		
		pos.x = transform.position.x + RIGHT_NEG_START_POS;
		
		state = moving_state.msMoveLeftNeg;
	
	}
	
	right_neg.position = pos;
	
	pos = left_neg.position;
	
	pos.x -= v;
	
	left_neg.position = pos;
	}
	else
	
	if (state == moving_state.msMoveLeftNeg)
	{
		pos = left_neg.position;
	
	pos.x += Time.deltaTime * MOVING_SPEED;
	
	if (pos.x >= LEFT_NEG_START_POS + transform.position.x)
	{
	pos.x = LEFT_NEG_START_POS + transform.position.x;
	
	stepsCount--;
	
	if (stepsCount == 0)
	state = moving_state.msDone;
	else
	state = moving_state.msMoveRightNeg;
	

	}
	
	left_neg.position = pos;
	}
	
	// This is checked after the chain above, so the object also moves on the frame right_neg
	// reaches its end, but not on the frame the state becomes msMoveLeftNeg.
	if (state == moving_state.msMoveBody)
	{

	pos = transform.position;
	
	pos.x += Time.deltaTime * MOVING_SPEED;
	
	transform.position = pos;
	}
	
	Breath();
	}
	}
	
	/// <summary>
	/// After headAnimationTime seconds, head rises to headMax above the object and then falls to
	/// headMin. Body rises at half bodySpeed while its x and y scale change by bodySpeed per
	/// second.
	/// </summary>
	void Breath()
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
	
	if (pos.y >= headMax + transform.position.y)
	{
	pos.y = headMax + transform.position.y;
	
	isHeadUp = false;

	}
	
	scale.x += Time.deltaTime * bodySpeed;
	scale.y += Time.deltaTime * bodySpeed;
	
	}
	else
	{
	pos.y -= Time.deltaTime * headSpeed;
	bPos.y -= Time.deltaTime * bodySpeed / 2;
	
	scale.x -= Time.deltaTime * bodySpeed;
	scale.y -= Time.deltaTime * bodySpeed;
	
	if (pos.y <= headMin + transform.position.y)
	{
	// Only the bottom limit resets the body: its y goes to bodyMin, its scale goes to 1, and the
	// wait counter restarts.
	pos.y = headMin + transform.position.y;
	bPos.y = bodyMin + transform.position.y;
	
	scale.x = 1;
	scale.y = 1;	
	

	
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
