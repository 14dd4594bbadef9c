/*
 * Counts Add calls. Once count is reached it opens the gate and, if endGame is set, starts game
 * over.
 */
using UnityEngine;

public class open_gate_counter_script : MonoBehaviour {

	public int count;
	public int currCount;

	public game_information_script gInf;
	public bool endGame;

	public void Add(){
		currCount++;
		if(currCount >= count){
			gInf.isGateOpen = true;
			if(endGame)
				gInf.StartGameOver();
		}
	}

}
