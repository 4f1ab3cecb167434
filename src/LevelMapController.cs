/*
 * Drives the in-level HUD. It loads the stored counts of three consumable power-ups and the sound
 * and music switches from PlayerPrefs, and shows them in tk2d text meshes. Each power-up click
 * starts a coroutine that spends one charge, saves the new count and shows an effect object for a
 * fixed time. Pausing sets Time.timeScale to 0, and restarting or leaving resets the shared
 * StaticArray gold and multiplier before loading another scene.
 */
using UnityEngine;
using System.Collections;

public class LevelMapController : MonoBehaviour {

	public AudioSource music_menu;

	public tk2dUIItem money;
	public tk2dUIItem IceSkillButton;
	public tk2dUIItem lightning;

	public tk2dUIItem pause;

	public tk2dTextMesh textMeshGold;
	public tk2dTextMesh textMeshMoney;
	public tk2dTextMesh textMeshIce;
	public tk2dTextMesh textMeshLightning;

	public GameObject systemPause;

	public tk2dUIItem close;
	public tk2dUIItem regame;
	public tk2dUIItem backToMenu;
	public GameObject systemQuestion;
	public GameObject systemSkill;
	public GameObject systemSkillIce;
	public GameObject moneyfly;
	public GameObject cammusic;
	public GameObject camsound;
	public tk2dUIItem yes;
	public tk2dUIItem NoButton;
	public tk2dUIItem sound;
	public tk2dUIItem music;
	int double_gold;
	int skillLightning;
	int skillIce;
	int keysound;
	int keymusic;
	int rate;

	void Start () {

		AdMobAndroid.requestInterstital("YOUR_ADMOB_INTERSTITIAL_AD_UNIT_ID");

		textMeshGold.text = StaticArray.totalGold.ToString ();
		textMeshGold.Commit ();

		// A missing key starts the player with one charge. The default is saved at once because
		// the spend coroutines test the stored value, not the field.
		if (PlayerPrefs.HasKey ("double_money")) {
			double_gold = PlayerPrefs.GetInt ("double_money");

			textMeshMoney.text = double_gold.ToString ();
			textMeshMoney.Commit ();
		} else {
			double_gold = 1;
			PlayerPrefs.SetInt("double_money", double_gold);

			textMeshMoney.text = double_gold.ToString ();
			textMeshMoney.Commit ();
		}

		if (PlayerPrefs.HasKey ("skil_lightning")) {
			skillLightning = PlayerPrefs.GetInt ("skil_lightning");
			textMeshLightning.text = skillLightning.ToString ();
			textMeshLightning.Commit ();
		} else {
			skillLightning = 1;
			PlayerPrefs.SetInt("skil_lightning", skillLightning);
			textMeshLightning.text = skillLightning.ToString ();
			textMeshLightning.Commit ();
		}
		if (PlayerPrefs.HasKey ("rate")) {
			rate = PlayerPrefs.GetInt ("rate");
		} else {
			rate = 0;
			PlayerPrefs.SetInt("rate", rate);
		}
		if (PlayerPrefs.HasKey ("skill_ice")) {
			skillIce = PlayerPrefs.GetInt ("skill_ice");
			textMeshIce.text = skillIce.ToString ();
			textMeshIce.Commit ();
		} else {
			skillIce = 1;
			PlayerPrefs.SetInt("skill_ice", skillIce);
			textMeshIce.text = skillIce.ToString ();
			textMeshIce.Commit ();
		}

		// GetInt returns 0 for a key that was never written, so a missing switch reads as 0 here.
		// Each cam object is shown when its switch is 0.
		keymusic = PlayerPrefs.GetInt("key_music");
		keysound = PlayerPrefs.GetInt("key_sound");

		if(PlayerPrefs.GetInt("key_music")==0){
			cammusic.SetActive(true);
			
		} else {
			cammusic.SetActive(false);
		}

		if(PlayerPrefs.GetInt("key_sound")==0){
			
			camsound.SetActive(true);
			
		} else {
			camsound.SetActive(false);
		}
	
	}
	
	// Update is called once per frame
	void Update () {
		// Redrawing every frame picks up gold changes made elsewhere, such as tower upgrades and
		// sales, without any callback.
		setGold ();

		// The stored switch is read every frame, so a toggle from OnClickmusic takes effect on the
		// next frame; 0 means muted.
		if(PlayerPrefs.GetInt("key_music")==0){
			music_menu.mute = true;
		}else{
			music_menu.mute = false;
		}
	}

	/// <summary>
	/// Each handler added here is removed in OnDisable with the same method, so re-enabling the
	/// object does not subscribe a handler twice.
	/// </summary>
	void OnEnable(){
		money.OnClick += OnClickmoney;
		IceSkillButton.OnClick += OnClickice;
		lightning.OnClick +=OnClicklightning;

		pause.OnClick += OnClickpause;

		close.OnClick += OnClickclose;
		backToMenu.OnClick += OnClickbacktoMenu;
		regame.OnClick += OnClickregame;
		yes.OnClick += OnClickYes;
		NoButton.OnClick += OnClickNo;
		sound.OnClick += OnClicksound;
		music.OnClick += OnClickmusic;
	}

	void OnDisable(){
		money.OnClick -= OnClickmoney;
		IceSkillButton.OnClick -= OnClickice;
		lightning.OnClick -=OnClicklightning;

		pause.OnClick -= OnClickpause;

		close.OnClick -= OnClickclose;
		backToMenu.OnClick -= OnClickbacktoMenu;
		regame.OnClick -= OnClickregame;
		yes.OnClick -= OnClickYes;
		NoButton.OnClick -= OnClickNo;
		sound.OnClick -= OnClicksound;
		music.OnClick -= OnClickmusic;
	}
	void OnClickmoney(){
		StartCoroutine(double_money ());
	}
	void OnClickice(){
		StartCoroutine (skill_ice ());
	}
	void OnClicklightning(){
		StartCoroutine (skill_lightning ());
	}
	void OnClickpause(){
		systemPause.SetActive (true);
		// A time scale of 0 also stalls the WaitForSeconds in the skill coroutines, so their
		// effects stay visible until play resumes.
		Time.timeScale = 0;
	}
	void OnClickclose(){
		Time.timeScale = 1;
		systemPause.SetActive (false);
	}
	void OnClickbacktoMenu(){
		systemQuestion.SetActive (true);
	}
	void OnClickregame(){
		Application.LoadLevel ("map");
		// Gold is reset to 500 and the multiplier to 1 so the reloaded scene does not inherit this
		// run's values. Time scale is restored because pausing set it to 0.
		StaticArray.totalGold =500;
		StaticArray.double_money = 1;
		Time.timeScale = 1;
	}
	void OnClickYes(){
		systemPause.SetActive (false);
		Application.LoadLevel ("menu");
		StaticArray.totalGold =500;
		StaticArray.double_money = 1;

		Time.timeScale = 1;
	}
	void OnClickNo(){
		systemQuestion.SetActive (false);
	}

	void OnClicksound(){

		// The switch flips between 0 and 1 and is saved each time; 0 shows camsound and 1 hides
		// it.
		if(keysound == 0){
			camsound.SetActive(false);
			keysound = 1;
			PlayerPrefs.SetInt("key_sound",keysound);
		}else{
			camsound.SetActive(true);
			keysound = 0;
			PlayerPrefs.SetInt("key_sound",keysound);
		}
	}

	void OnClickmusic(){
		
		if(keymusic == 0){
			cammusic.SetActive(false);
			keymusic = 1;
			PlayerPrefs.SetInt("key_music",keymusic);
		}else{
			cammusic.SetActive(true);
			keymusic = 0;
			PlayerPrefs.SetInt("key_music",keymusic);
		}
	}

	IEnumerator skill_lightning(){
		// The stored count is tested but the field is decremented; Start and every spend keep the
		// two equal. Example: with a count of 1, a click stores and shows 0 and shows the effect
		// for 4 seconds. A further click finds 0 and does nothing.
		if (PlayerPrefs.GetInt ("skil_lightning") >= 1) {
			skillLightning = skillLightning - 1;
			PlayerPrefs.SetInt ("skil_lightning", skillLightning);
			textMeshLightning.text = skillLightning.ToString ();
			textMeshLightning.Commit ();
			systemSkill.SetActive (true);
			yield return new WaitForSeconds (4);
			systemSkill.SetActive (false);
		}
	}
	IEnumerator skill_ice(){
		if (PlayerPrefs.GetInt ("skill_ice") >= 1) {
			skillIce = skillIce - 1;
			PlayerPrefs.SetInt ("skill_ice", skillIce);
			textMeshIce.text = skillIce.ToString ();
			textMeshIce.Commit ();
			systemSkillIce.SetActive (true);
			yield return new WaitForSeconds (5);
			systemSkillIce.SetActive (false);
		}
	}
	IEnumerator double_money(){
		
		if (PlayerPrefs.GetInt ("double_money") >= 1) {
			double_gold = double_gold-1;
			PlayerPrefs.SetInt("double_money",double_gold);
			textMeshMoney.text = double_gold.ToString ();
			textMeshMoney.Commit ();
			// Disabling the button's collider blocks a second click while the boost runs.
			money.GetComponent<Collider>().enabled=false;
			moneyfly.SetActive(true);
			StaticArray.double_money = 2;
			LeanTween.scale(moneyfly,new Vector3(0.8f,0.8f,0),1f).setLoopClamp();
			// The boost lasts 1000 seconds of scaled game time. After that the button and effect
			// are restored and the shared value goes back to 1.
			yield return new WaitForSeconds(1000f);
			money.GetComponent<Collider>().enabled=true;
			moneyfly.SetActive(false);
			StaticArray.double_money = 1;
		}
	}
	public void setGold(){
		textMeshGold.text = StaticArray.totalGold.ToString();
		textMeshGold.Commit ();
	}
}
