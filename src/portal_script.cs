/*
 * Moves the hero to the linked portal, 0.4 above it, and stops the hero. The destination is
 * disarmed first, so the hero's arrival there only re-arms it.
 */
using UnityEngine;

public class portal_script : MonoBehaviour {
	public portal_script portal;
	public hero_script hero;
	public bool isActive = true;

	void OnTriggerEnter2D(Collider2D other) {
		if (other.tag == "hero") {
			if (isActive) {
				portal.isActive = false;
				Vector3 pos = portal.transform.position;
				pos.y += 0.4f;
				pos.z = other.transform.position.z;
				other.transform.position = pos;
				hero.Stop();
			}
			else {
				isActive = true;
			}
		}
	}
}
