using UnityEngine;

/// <summary>
/// Base of the enemies: health, the alive and frozen flags, and the pause and game info that each
/// enemy looks up in its own Start.
/// </summary>
public class base_enemy_script : MonoBehaviour {
	
	public bool isAlive = true;
	public bool isFreeze;
	public int health = 10;
	
	protected game_pause_script pause;
	protected game_information_script gInf;
	
	/// <summary>
	/// Lowers health; at 0 or below the enemy is no longer alive and its script runs its dying
	/// branch.
	/// </summary>
	public void Damage(int damage){
		health-=damage;
		if(health<=0){
			isAlive = false;
		}
	}
}
