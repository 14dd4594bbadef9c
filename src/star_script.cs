/*
 * Plays an entry animation. The sprite starts at scale 3, fully transparent and unrotated, then
 * over one second shrinks to 1, fades in and turns once. At the end the scale, alpha and rotation
 * snap to exactly 1, 1 and 0 degrees, and Update stops changing anything.
 */
using UnityEngine;

public class star_script : MonoBehaviour {

	private float transparent;
	private float curRotation;
	private float curScale = 3.0f;
	
	private float scaleSpeed = 2.0f;
	private float transparentSpeed = 1.0f;
	private float rotationSpeed = 360.0f;
	
	void Start () {
		Change();
	}
	
	void Update()
	{
		// The exact comparison works because the finish clamps curScale to exactly 1.
		if(curScale != 1.0f)
		{
			curScale -= Time.deltaTime*scaleSpeed;
			transparent += Time.deltaTime*transparentSpeed;
			curRotation += Time.deltaTime*rotationSpeed;
			
			if(curScale <= 1.0f)
			{
				curScale = 1.0f;
				transparent = 1.0f;
				curRotation = 0f;
			}
			
			Change();
		}
	}
	
	private void Change()
	{
		SetTransparent();
		
		SetScale();
		
		SetRotation();
		
		
	}
	
	private void SetScale()
	{
		Vector3 newScale = new Vector3(curScale,curScale,1.0f);
		transform.localScale = newScale;
	}
	
	private void SetTransparent()
	{
		SpriteRenderer curSprite = GetComponent<SpriteRenderer>();
		Color newColor = new Color(curSprite.color.r,curSprite.color.g,curSprite.color.b,transparent);
		curSprite.color = newColor;
	}
	
	private void SetRotation()
	{
		Quaternion newRotation = Quaternion.Euler (0, 0, curRotation);
		transform.rotation = newRotation;	
	}
}
