/*
 * Shrinks a health bar in x in proportion to the enemy's current health versus its health at
 * Start.
 */
using UnityEngine;

public class health_indicator_script : MonoBehaviour {
	
	public Transform indicator;
	
	public base_enemy_script enemy;
	
	private int value;
	private int maxValue;
	
	private float maxScale = 1.0f;
	
	// Use this for initialization
	void Start () {
		
	
		maxValue = enemy.health;
		
		value = maxValue;
		
		maxScale = indicator.localScale.x;
	}
	
	// Update is called once per frame
	void Update () {
	
		if(value !=enemy.health)
		{
			value=enemy.health;
			
			Vector3 tmpScale = indicator.localScale;
			tmpScale.x = maxScale*value/maxValue;
			
			// Shifts the bar left by as much as its x scale dropped; for example, max scale 1 and
			// health falling from 10 to 5 moves it by 0.5.
			float scaleMax = indicator.localScale.x-tmpScale.x;
			indicator.localScale = tmpScale;
			
			Vector3 tmpPos = indicator.position;
			tmpPos.x-=scaleMax;
			indicator.position = tmpPos;
		}
	}
}
