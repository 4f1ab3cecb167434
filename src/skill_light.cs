/*
 * Sweeps the object between x -1.35 and 1.35, two seconds per leg, dealing 300 damage to each
 * Enemy-tagged collider it enters.
 */
using UnityEngine;

public class skill_light : MonoBehaviour {

	// Use this for initialization
	void Start () {
		gameObject.transform.position = new Vector3 (-1.35f,0,0);
		LeanTween.moveLocalX (gameObject, 1.35f, 2).setLoopPingPong ();
	}
	void OnTriggerEnter2D(Collider2D coll){
		if(coll.gameObject.CompareTag("Enemy")){
			coll.gameObject.GetComponent<dichuyen>().hit_damage(300);
		}
	}
}
