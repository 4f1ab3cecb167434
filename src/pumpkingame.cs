/*
 * Tracks the pumpkin's 10 hit points: each Enemy trigger takes one, and an EnemyBoss trigger ends
 * the game at once. Reaching zero shows the game-over panel and an interstitial ad, then freezes
 * time.
 */
using UnityEngine;

public class pumpkingame : MonoBehaviour {
	public tk2dTextMesh textMesh;
	public GameObject systemgameover;
	int healthpumpkin = 10;
	// Use this for initialization
	void Start () {
		textMesh.text = healthpumpkin.ToString () + "/10";
		textMesh.Commit ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnTriggerEnter2D(Collider2D other) {
		if (other.gameObject.tag == "Enemy") {
			// Health stops at 0, and the hit sound plays while 1 to 10 remain. Sprite stages
			// switch at exactly 7, 5 and 2, so at health 9 the current animation keeps playing.
			if(healthpumpkin > 0){
				healthpumpkin = healthpumpkin-1;
			}

			textMesh.text = healthpumpkin.ToString () + "/10";
			textMesh.Commit ();
			if(healthpumpkin <=10 && healthpumpkin >=1){
				Audio.Instance.PlayPumpkingame1Sound();
			}
	
			switch (healthpumpkin) {
			case 7:
				gameObject.GetComponent<tk2dSpriteAnimator>().Play("pumpkingame1");
			break;
			case 5:
				gameObject.GetComponent<tk2dSpriteAnimator>().Play("pumpkingame2");
			break;
			case 2:
				gameObject.GetComponent<tk2dSpriteAnimator>().Play("pumpkingame3");
			break;
			case 0:
				StaticArray.gameover = true;
				systemgameover.SetActive(true);
				AdMobAndroid.displayInterstital();
				Time.timeScale=0;
				break;
			}
		} else if (other.gameObject.tag == "EnemyBoss") {
			StaticArray.gameover =true;
			healthpumpkin = 0;
			textMesh.text = healthpumpkin.ToString () + "/10";
			textMesh.Commit ();
			systemgameover.SetActive(true);
			AdMobAndroid.displayInterstital();
			Time.timeScale=0;
		}
	}
}
