/*
 * Shows an integer as a row of digit sprites, one per place, spaced dist apart with the most
 * significant digit leftmost. SetNumber and HideNum may run before Start builds the digits. In
 * that case the value and hidden flag are stored and applied once the digits exist. Hiding sets
 * sprite alpha to 0 rather than disabling anything.
 */
using UnityEngine;

public class number_script : MonoBehaviour {
	public int number_count = 2;
	public int min;
	public int max = 59;
	public float dist = 0.2f;
	public part_number_script testNumber;

	private part_number_script[] numbers;
	private bool isHidden;
	private bool isCreated;
    private int curNum;
	
	void Start () {
		numbers = new part_number_script[number_count];
		for (int i = 0; i < number_count; i++) {
			Vector3 pos = transform.position;
			pos.x += i*dist;
			numbers[i] = Instantiate(testNumber, pos, testNumber.transform.rotation) as part_number_script;
			numbers[i].SetNumber(0);
			numbers[i].transform.parent = transform;
			if (isHidden) {
				Hide(numbers[i].gameObject);
			}
		}
		isCreated = true;
		// Only a nonzero stored value is reapplied, since the new digits already show 0.
		if (curNum != 0) {
			SetNumber(curNum);
		}
	}
	
	public void SetNumber(int number) {
        curNum = number;
		if (isCreated) {
			int num;
			for (int i = 0; i < number_count; i++) {
				num = 0;
				// A place reads 0 while the number is below 10^i, so 7 shows as 07. Higher places
				// are dropped: 345 with two digits gives i = 0 → 5 and i = 1 → 34 - 3 * 10 = 4,
				// showing 45.
				if (number >= Mathf.Pow(10f, i)) {
					if (i == 0) {
						num = number - (number/10)*10;
					}
					else {
						int d1 = (int)(number/Mathf.Pow(10f, i));
						int d2 = (int)(number/Mathf.Pow(10f, i + 1));
						num = d1 - d2*10;
					}
				}
				// Place i goes to slot number_count - 1 - i, so the units land in the rightmost
				// sprite.
				numbers[number_count - 1 - i].SetNumber(num);
			}
		}
	}

	public void HideNum() {
		isHidden = true;
		if (isCreated) {
			for (int i = 0; i < number_count; i++) {
				if ((numbers[i] != null) && (numbers[i].gameObject != null)) {
					Hide(numbers[i].gameObject);
				}
			}
		}
	}

	void Hide(GameObject ob) {
		SpriteRenderer sr = ob.GetComponent<SpriteRenderer>();
		Color c = new Color(sr.color.r, sr.color.g, sr.color.b, 0);
		sr.color = c;
	}

	void Show(GameObject ob) {
		SpriteRenderer sr = ob.GetComponent<SpriteRenderer>();
		Color c = new Color(sr.color.r, sr.color.g, sr.color.b, 1);
		sr.color = c;
	}

	public void ShowNum() {
		isHidden = false;
		if (isCreated) {
			for (int i = 0; i < number_count; i++) {
				if (numbers[i] != null) {
					Show(numbers[i].gameObject);
				}
			}
		}
	}
}
