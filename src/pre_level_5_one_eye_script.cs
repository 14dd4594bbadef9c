/*
 * Sets the alpha of the SpriteRenderer on every element to value, keeping each colour's RGB, so
 * every element needs a SpriteRenderer.
 */
using UnityEngine;

public class pre_level_5_one_eye_script : MonoBehaviour {

	public Transform[] elements;
	
	public void SetTransparent(float value)
	{
	   for (int i=0;i<elements.Length;i++)
    	{
    	SpriteRenderer sprite = elements[i].GetComponent<SpriteRenderer>();
		
		Color col = new Color(sprite.color.r,sprite.color.g,sprite.color.b,value);
		sprite.color = col;
    	}
	}
}
