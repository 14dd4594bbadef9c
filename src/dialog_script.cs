/*
 * Animates a sprite popup through its scale. After an initial delay it grows from zero to 0.2 past
 * its target size, settles back to the target, and can later swell the same way before shrinking
 * to zero. Update runs a state machine that holds while pause.enable is set. Optional auto-hide
 * and repeat timers move it from open to hiding and from hidden back to opening, and each repeat
 * can swap in another sprite. In command mode it stays idle until Open restarts the sequence with
 * a chosen sprite.
 */
using UnityEngine;

public class dialog_script : MonoBehaviour {
	
    private enum dialogState {
		dsNone,
		dsBeforeOpening,
		dsOpening,
		dsOpen,
		dsHiding,
		dsHide,
		dsRepeating
	};	

	/// <summary>
	/// Scale units per second. With maxSize 1, the overshoot to 1.2 takes about 0.3 s and the
	/// settle back takes about 0.05 s.
	/// </summary>
	private const float scaleSpeed = 4.0f;
	
	public bool isAnimate = true;

	public float timeOutBeforeAnimate = 1.0f;
	private float timeOutCounter = 0.0f;
	
	public float timeAutoHide = 3.0f;
	private float autohideCounter = 0.0f;
	public bool autoHide = false;
	
	public bool repeat = true;
	public float timeRepeat = 3.0f;
	private float repeatCounter = 0.0f;
	
	public bool isRandom = true;
	
	public Sprite[] sprites = null;
	private float currentScale = 0.0f;
	private bool isScaleUp = true;
	
	private int oldIndex = 0;
	
	/// <summary>
	/// Target scale when open. Start replaces it with specialSize when isSpecialSize is set.
	/// </summary>
	private float maxSize = 1.0f;
	
	public bool commandMode = false;
	public Sprite[] defaultSprites = null;
	
	public Sprite[] specialSprites = null;
	public bool isSpecialSize = false;
	public float specialSize = 1.2f;
	
	public Sprite exclusiveSprite = null;
	
	private game_pause_script pause;
	
	private dialogState state = dialogState.dsNone;
	
	// Use this for initialization
	void Start () {
		oldIndex = 0;
		pause = GameObject.FindGameObjectWithTag("pause").GetComponent<game_pause_script>();
		
		if(isSpecialSize)
			maxSize = specialSize;
		
		if(isAnimate){
			Vector3 newScale = new Vector3(0,0,1);
			transform.localScale = newScale;
			state = dialogState.dsBeforeOpening;
		}
		// Command mode overrides the opening state, leaving the popup idle until Open is called.
		if(commandMode){
			state = dialogState.dsNone;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(isAnimate || commandMode){
			if(state != dialogState.dsNone && !pause.enable){
				// The delay counter is reset only by Open, so after the first delay, repeats go
				// straight into opening without waiting again.
				if(timeOutCounter < timeOutBeforeAnimate){
					timeOutCounter += Time.deltaTime;
				} else {
					if(state == dialogState.dsBeforeOpening)
						state = dialogState.dsOpening;
				}
				
				if(state == dialogState.dsOpening) {
					if(isScaleUp) {
						currentScale += Time.deltaTime*scaleSpeed;
						Vector3 newScale = new Vector3(currentScale,currentScale,1);
						transform.localScale = newScale;
						
						// The scale overshoots by 0.2 past the target before shrinking back. The
						// settle then clamps to exactly maxSize and starts the auto-hide timer.
						if(currentScale > maxSize+0.2f)
							isScaleUp = false;
						
					} else {
						currentScale -= Time.deltaTime*scaleSpeed;
						if(currentScale <= maxSize) {
							state = dialogState.dsOpen;
							autohideCounter = 0;
							currentScale = maxSize;
						}
						Vector3 newScale = new Vector3(currentScale,currentScale,1);
						transform.localScale = newScale;
					}
				} else if(state == dialogState.dsOpen && autoHide) {
					if(autohideCounter < timeAutoHide){
						autohideCounter += Time.deltaTime;
					} else {
						state = dialogState.dsHiding;
						isScaleUp = true;
					}
				} else if(state == dialogState.dsHiding){
					if(isScaleUp) {
						currentScale += Time.deltaTime*scaleSpeed;
						Vector3 newScale = new Vector3(currentScale,currentScale,1);
						transform.localScale = newScale;
						
						if(currentScale > maxSize+0.2f)
							isScaleUp = false;
					} else {
						currentScale -= Time.deltaTime*scaleSpeed;
						// Hiding ends at scale zero. The popup then waits in dsRepeating if repeat
						// is set, or stops in dsHide otherwise.
						if(currentScale <= 0){
							currentScale = 0;
							if(repeat){
								state = dialogState.dsRepeating;
								repeatCounter = 0;
							} else {
								state = dialogState.dsHide;
							}
						}
						Vector3 newScale = new Vector3(currentScale,currentScale,1);
						transform.localScale = newScale;
					}
				} else if(state == dialogState.dsRepeating){
					if(repeatCounter < timeRepeat){
						repeatCounter += Time.deltaTime;
					} else {
						state = dialogState.dsOpening;
						isScaleUp = true;
						// Sprites rotate only outside command mode, where Open picks the sprite
						// instead.
						if(sprites.Length > 0 && !commandMode){
							SpriteRenderer curRenderer = GetComponent<SpriteRenderer>();
							
							int newIndex = oldIndex;
							if(isRandom)
								newIndex = Random.Range(0, sprites.Length);
							else
							{
								newIndex++;
								if(newIndex == sprites.Length)
									newIndex = 0;
							}
							
							// A pick equal to the last one is bumped by one and wrapped, so
							// consecutive repeats differ when there are at least two sprites. With
							// 4 sprites and last index 2, a roll of 2 shows index 3.
							if(newIndex == oldIndex){
								newIndex++;
								if(newIndex >= sprites.Length)
									newIndex = 0;
							}
							
							oldIndex = newIndex;
							curRenderer.sprite = sprites[newIndex];
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Acts only in command mode. It restarts from the delayed opening at scale zero, showing
	/// exclusiveSprite when useExclusive is set and otherwise the sprite ChangeSprite chooses.
	/// </summary>
	public void Open(int id, bool useDefault, bool useSpecial, int specialId, bool useExclusive = false){
		if(commandMode){
			state = dialogState.dsBeforeOpening;
			timeOutCounter = 0;
			currentScale = 0;
			isScaleUp = true;
			if(!useExclusive){
				ChangeSprite(id, useDefault, useSpecial, specialId);
			} else {
				SpriteRenderer curRenderer = GetComponent<SpriteRenderer>();
				curRenderer.sprite = exclusiveSprite;
			}
		}
	}
	
	/// <summary>
	/// Hides from whatever state it is in; one already at scale zero does not swell first.
	/// </summary>
	public void Close(){
		state = dialogState.dsHiding;
		isScaleUp = currentScale > 0;
	}
	
	/// <summary>
	/// Chooses the sprite by priority: a valid id in sprites, then a random default sprite, then a
	/// special sprite, which is random when specialId is -1. If none of these applies, the current
	/// sprite is kept. All three arrays share the same oldIndex for the repeat check.
	/// </summary>
	private void ChangeSprite(int id, bool useDefault, bool useSpecial, int specialId){
		if((id != -1 && id < sprites.Length) || (useDefault && defaultSprites.Length > 0) || (useSpecial && specialSprites.Length > 0)){
			SpriteRenderer curRenderer = GetComponent<SpriteRenderer>();
			if(id != -1 && id < sprites.Length){
				curRenderer.sprite = sprites[id];
			} else if(useDefault && defaultSprites.Length > 0){
				int newIndex = Random.Range(0, defaultSprites.Length);
				if(newIndex == oldIndex){
					newIndex++;
					if(newIndex >= defaultSprites.Length)
						newIndex = 0;
				}
				
				oldIndex = newIndex;
				curRenderer.sprite = defaultSprites[newIndex];
				
			} else if(useSpecial){
				// This branch is reached only with a non-empty specialSprites, because the first
				// check let the call through only for that case.
				if(specialId == -1){
					int newIndex = Random.Range(0, specialSprites.Length);
					if(newIndex == oldIndex){
						newIndex++;
						if(newIndex >= specialSprites.Length)
							newIndex = 0;
					}
					
					oldIndex = newIndex;
					curRenderer.sprite = specialSprites[newIndex];
				} else {
					curRenderer.sprite = specialSprites[specialId];
				}
			}
			
		}
	}	
}
