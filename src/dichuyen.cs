/*
 * Monster health; a hit to zero or below pays gold times double_money, then destroys it.
 */
using UnityEngine;

public class dichuyen : MonoBehaviour {
	public int health;
	public int gold;

	public void hit_damage (int damage) {
		health = health - damage;
		if (health <= 0) {
			StaticArray.totalGold += gold * StaticArray.double_money;
			Destroy (gameObject);
		}
	}
}
