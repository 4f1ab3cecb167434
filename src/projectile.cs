/*
 * A bullet damages an Enemy-tagged object it touches, then destroys itself; other tags are
 * ignored.
 */
using UnityEngine;

public class projectile : MonoBehaviour {
	public int damage;

	void OnTriggerEnter2D (Collider2D other) {
		if (other.gameObject.CompareTag ("Enemy")) {
			other.gameObject.GetComponent<dichuyen> ().hit_damage (damage);
			Destroy (gameObject);
		}
	}
}
