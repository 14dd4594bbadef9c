/*
 * Releases pre-placed enemies one at a time, in array order, every creationTime unpaused seconds
 * until the game ends or the array is used up. Each released enemy is moved to the next spawn
 * position and unfrozen.
 */
using UnityEngine;

public class enemy_creator : MonoBehaviour {

	public base_enemy_script[] enemys;
	public float creationTime=3f;
	public Vector3 [] positions;

	private game_information_script gInf;
	private game_pause_script pause;
	private float createCounter=0;
	private int lastEnemyIndex=0;
	private int lastPositionIndex=0;

	// Use this for initialization
	void Start () {
		pause=GameObject.FindGameObjectWithTag("pause").GetComponent<game_pause_script>();
		gInf=GameObject.FindGameObjectWithTag("game_info_object").GetComponent<game_information_script>();
	}
	
	// Update is called once per frame
	void Update () {
		if(!gInf.isGameOver && !pause.enable)
		{
		if(lastEnemyIndex<enemys.Length)
		{
		createCounter+=Time.deltaTime;
		if(createCounter>=creationTime)
		{
			enemys[lastEnemyIndex].transform.position=positions[lastPositionIndex];
			enemys[lastEnemyIndex].isFreeze=false;
			lastEnemyIndex++;
			lastPositionIndex++;
			// Positions wrap around, so with three positions the fourth enemy reuses the first
			// one.
			if(lastPositionIndex>=positions.Length)
			lastPositionIndex=0;
			createCounter=0;
		}
		}
		}
	}
}
