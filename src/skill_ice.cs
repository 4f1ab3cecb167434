/*
 * Each time the object is enabled, spawns 25 copies of slowly at a random x in -3..3 and y 3, one
 * every 0.2 seconds.
 */
using UnityEngine;
using System.Collections;

public class skill_ice : MonoBehaviour {

	public GameObject slowly;
	void Start () {
	
	}

	void OnEnable(){
		StartCoroutine (snow ());
	}

	IEnumerator snow(){
		for (int i=0; i<25; i++) {
			Instantiate (slowly, new Vector3 (Random.Range (-3f, 3f), 3, transform.position.z), Quaternion.identity);
			yield return new WaitForSeconds(0.2f);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
}
