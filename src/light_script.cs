using UnityEngine;

/// <summary>
/// Keeps the light over the hero in x and y while holding its own depth.
/// </summary>
public class light_script : MonoBehaviour {
	public Transform hero;

	// Update is called once per frame
	void Update () {
		Vector3 lightPos = hero.position;
		lightPos.z = transform.position.z;
		transform.position = lightPos;
	}
}
