using UnityEngine;

/// <summary>
/// Sends an entering enemy to a random portal in the set and lifts it slightly above that portal.
/// </summary>
public class portal_enemy_script : MonoBehaviour {
	public portal_enemy_script[] portals;
	public adui_enemy_script enemy;
	public int portalId;
	public bool isActive = true;

	void OnTriggerEnter2D(Collider2D other) {
		if (other.tag == "enemy") {
			if (isActive) {
				// The integer Range excludes the upper bound, so every portal can be picked.
				int rnd = Random.Range(0, portals.Length);
				if(rnd >= portals.Length) {
					rnd = 0;
				}
				// Another portal as destination ignores its next trigger, so the arrival does not
				// teleport again.
				if (portals[rnd] != this) portals[rnd].isActive = false;
				Vector3 pos = portals[rnd].transform.position;
				pos.y += 0.4f;
				pos.z = other.transform.position.z;
				other.transform.position = pos;
				enemy.Stop(portals[rnd].portalId);
			}
			else {
				isActive = true;
			}
		}
	}
}
