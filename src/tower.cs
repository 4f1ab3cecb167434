/*
 * Controls one placed tower. Each frame, shoot looks for an Enemy within 1.5 units, turns toward
 * it and fires bulletPrefab at an interval chosen by speedBullet, with damage taken from arrayDame
 * by level. Clicking the tower hands it to the upgrade panel found by name in Start, which shows
 * its upgrade and sell values. Upgrades and sales move gold through the shared
 * StaticArray.totalGold.
 */
using UnityEngine;

public class tower : MonoBehaviour {
	public tk2dUIItem buttonupdate;
	public bool target;
	public int[] arrayDame;
	public GameObject sprite;
	public GameObject box;
	public GameObject system;
	int level = 1;
	public GameObject LevelTwoVisual;
	public GameObject LevelThreeVisual;
	public string animator_idle_name;
	
	public string animator_attack_name;
	/// <summary>
	/// Starting at 1.9 means a tower with the 2-second interval can fire about 0.1 seconds after
	/// placement instead of waiting a full interval.
	/// </summary>
	float current_time = 1.9f;
	float spawnRate = 2f;
	float spawnRate1 = 1f;
	public int speedbullet = 1 ;
	GameObject enemy1;
	float distance ;
	public GameObject bulletPrefab;

	GameObject[] enemys;
	GameObject _target;
	public int updateTower1;
	public int updateTower2;
	public int sellupdateTower;
	public int sellupdateTower1;
	public int sellupdateTower2;
	bool check;
	public int speedBullet;
	// Use this for initialization
	void Start () {
		system = GameObject.Find ("upgrade");
	}
	
	// Update is called once per frame
	void Update () {
		shoot ();
		current_time += Time.deltaTime;
	}

	void OnEnable(){
		buttonupdate.OnClick += Onclickmenu;
		
	}
	void OnDisable(){
		buttonupdate.OnClick -= Onclickmenu;
	}
	public void update_level(){
		// Levels run from 1 to 3. Each step happens only if the shared gold covers its cost; it
		// then deducts the cost and swaps the visuals. At level 3 nothing happens.
		if (level ==1 && updateTower1 <= StaticArray.totalGold) {
			LevelTwoVisual.SetActive(true);
			LevelThreeVisual.SetActive(false);
			StaticArray.totalGold -= updateTower1;
			level = 2;
		}else if (level == 2 && updateTower2 <= StaticArray.totalGold) {
			LevelTwoVisual.SetActive(false);
			LevelThreeVisual.SetActive(true);
			StaticArray.totalGold -= updateTower2;
			level =3;
		}
	}

	public void Sell(){
		if (level == 1) {
			StaticArray.totalGold += sellupdateTower;
		} else if (level == 2) {
			StaticArray.totalGold += sellupdateTower1;
		} else if (level ==3) {
			StaticArray.totalGold += sellupdateTower2;
		}
		  
		// The collider on box is re-enabled before this tower is destroyed; the refund above
		// depends on the level reached.
		box.GetComponent<Collider2D>().enabled = true;
		Destroy (gameObject);
	}

	void Onclickmenu(){
		system.transform.position = new Vector3 (0, 0, 0);
		system.GetComponent<update>().currentGobj = gameObject;
	
		// Level 3 passes an upgrade cost of 0 and calls systemShow instead of system.
		switch (level) {
		case 1:
				system.GetComponent<update>().SetInformation(GetComponent<tk2dSprite>().CurrentSprite.name,updateTower1,sellupdateTower);
				system.GetComponent<update> ().system ();
			break;
		case 2:
				system.GetComponent<update>().SetInformation(GetComponent<tk2dSprite>().CurrentSprite.name,updateTower2,sellupdateTower1);
				system.GetComponent<update> ().system ();
			break;
		case 3:
				system.GetComponent<update>().SetInformation(GetComponent<tk2dSprite>().CurrentSprite.name,0,sellupdateTower2);
				system.GetComponent<update> ().systemShow ();
			break;
		}
	}


	public void shoot(){

		// Unity treats a destroyed target as null, so a killed enemy also triggers a new search.
		// Firing starts on the frame after a target is found.
		if(_target == null){
			FindTarget();
			gameObject.GetComponent<tk2dSpriteAnimator>().Play(animator_idle_name);
		}else if (Vector3.Distance(transform.position, _target.transform.position) <= 1.5f) {
	
			LookAtPos(_target.transform.position);
			Vector3 dir = _target.transform.position-transform.position;

			gameObject.GetComponent<tk2dSpriteAnimator>().Play(animator_attack_name);

			// speedBullet sets the minimum seconds between shots: 1 is 2, 2 is 0.5, 3 is 1, 4 is 4
			// and 5 is 2.5; any other value never fires. The force is the unnormalized offset
			// times speedbullet, so a target 1.2 units away with speedbullet 100 gets a push of
			// 120.
			switch(speedBullet){
			case 1:
				if(current_time >spawnRate){
					
					GameObject bullet = (GameObject)Instantiate(bulletPrefab,transform.Find("headgun").position,transform.rotation);
					bullet.rigidbody2D.AddForce(dir*speedbullet);
					// arrayDame is indexed by level - 1, so it needs three entries for a fully
					// upgraded tower.
					bullet.GetComponent<projectile>().damage = arrayDame[level-1];
					Audio.Instance.PlayShootGunSound();
					current_time = 0;
				}
				break;
			case 2:
				if(current_time >0.5){
					
					GameObject bullet = (GameObject)Instantiate(bulletPrefab,transform.Find("headgun").position,transform.rotation);
					bullet.rigidbody2D.AddForce(dir*speedbullet);
					bullet.GetComponent<projectile>().damage = arrayDame[level-1];
					Audio.Instance.PlayShootGunSound();
					current_time = 0;
				}
				break;
			case 3:
				if(current_time > spawnRate1){

				GameObject bullet = (GameObject)Instantiate(bulletPrefab,transform.Find("headgun").position,transform.rotation);
				bullet.rigidbody2D.AddForce(dir*speedbullet);
					bullet.GetComponent<projectile>().damage = arrayDame[level-1];
					Audio.Instance.PlayShootGunSound();
				current_time = 0;
				}
				break;
			case 4:
				if(current_time >4){
					
					GameObject bullet = (GameObject)Instantiate(bulletPrefab,transform.Find("headgun").position,transform.rotation);
					bullet.rigidbody2D.AddForce(dir*speedbullet);
					bullet.GetComponent<projectile>().damage = arrayDame[level-1];
					Audio.Instance.PlayShootGunSound();
					current_time = 0;
				}
				break;
			case 5:
				if(current_time >2.5){
					
					GameObject bullet = (GameObject)Instantiate(bulletPrefab,transform.Find("headgun").position,transform.rotation);
					bullet.rigidbody2D.AddForce(dir*speedbullet);
					bullet.GetComponent<projectile>().damage = arrayDame[level-1];
					Audio.Instance.PlayShootGunSound();
					current_time = 0;
				}
				break;
			}
		} else {
			_target = null;
		}
	}
	void FindTarget(){
		enemys = GameObject.FindGameObjectsWithTag ("Enemy");
		for (int i=0; i<enemys.Length; i++) {
			distance = Vector3.Distance (transform.position, enemys[i].transform.position);
			// The loop keeps the last enemy in the list that is within range, not the nearest one.
			// An enemy closer than 0.1 units is skipped.
			if (distance > 0.1f && distance < 1.5f) {
				_target = enemys[i];
			}
		}
	}
	void LookAtPos(Vector3 posToLook)
	{
		// The aim point is offset 0.3 to the right of the target, and 90 degrees is added. A
		// target straight to the right therefore gives an angle of 90. The rotation eases toward
		// that angle at ten times the frame time.
		Vector3 dirToLook = new Vector3( posToLook.x +0.3f ,posToLook.y ,posToLook.z )- transform.position;
		
		// Calculate Angle
		float angle = Mathf.Atan2( dirToLook.y , dirToLook.x ) * Mathf.Rad2Deg + 90f;
		
		Quaternion from = Quaternion.AngleAxis( angle , Vector3.forward );
		
		// Angle Interpolate
		transform.rotation = Quaternion.Slerp( transform.rotation , from , Time.deltaTime * 10);

	}


	
}
