/*
 * Shows one digit by using num directly as an index into sprites; number_script passes digits from
 * 0 to 9.
 */
using UnityEngine;

public class part_number_script : MonoBehaviour {
	public Sprite[] sprites;

	// Use this for initialization
	void Start () {
		SetNumber(0);
	}

	public void SetNumber(int num) {
		SpriteRenderer sr = GetComponent<SpriteRenderer>();
		sr.sprite = sprites[num];
	}
}
