/*
 * Checks that buttons are pressed in a set order. Start builds that order, either as a random
 * shuffle of 0..n-1 or as a copy of notRandomIds. Push accepts an id only if it matches the next
 * expected entry. A wrong id releases every other right-pressed button and restarts the sequence.
 * Finishing the order sets isComplate and, when controlingGate is on, the gate flag.
 */
using UnityEngine;

public class push_button_control_object : MonoBehaviour {
	public push_button_script[] buttons;
	public int[] notRandomIds;
	public bool isComplate;
	public bool isRandom = true;
	public bool controlingGate = true;

	private int[] numbers;
	private int currentId;
	private game_information_script gInf;

	// Use this for initialization
	void Start () {
		gInf = GameObject.FindGameObjectWithTag("game_info_object").GetComponent<game_information_script>();
		numbers = new int[buttons.Length];
		if (isRandom) {
			for (int i = 0; i < numbers.Length; i++) {
				numbers[i] = i;
			}
			int rnd, swap;
			for (int i = 0; i < numbers.Length; i++) {
				// Each slot swaps with a slot at or after it, so every order is equally likely.
				rnd = Random.Range(i, numbers.Length);
				swap = numbers[rnd];
				numbers[rnd] = numbers[i];
				numbers[i] = swap;
			}
		}
		else {
			for (int i = 0; i < numbers.Length; i++) {
				numbers[i] = notRandomIds[i];
			}
		}
	}

	// Update is called once per frame
	void Update () {
	
	}

	public bool Push(int id) {
		bool result = false;
		if (id == numbers[currentId]) {
			result = true;
			currentId++;
			// With three buttons, the gate flag turns true only on the third correct push; each
			// earlier right push writes false.
			isComplate = currentId == numbers.Length;
			if (controlingGate) {
				gInf.isGateOpen = isComplate;
			}
		}
		else {
			UnpushAll(id);
			currentId = 0;
		}
		return result;
	}

	public void UnpushAll(int id) {
		for (int i = 0; i < buttons.Length; i++) {
			if (buttons[i].id != id && buttons[i].GetState() == 1) {
				buttons[i].SetNotPush();
			}
		}
	}
}
