/*
 * Runs the main menu. On start it animates the title and two drifting clouds, and loads the sound
 * and music switches from PlayerPrefs with 1 as the default. It shows the cam objects for switches
 * that are 0. Buttons bound in OnEnable lead to the map or shop scenes, the rating prompt, a
 * settings panel with the two switches, or the saved level's scene.
 */
using UnityEngine;

public class MainMenuController : MonoBehaviour {
	public AudioSource music_menu;
	public tk2dUIItem newgame;
	public tk2dUIItem menucenter;
	public tk2dUIItem menuright;
	public tk2dUIItem menurate;
	public tk2dUIItem buttonSetting;
	public tk2dUIItem buttonsound;
	public tk2dUIItem buttonmusic;
	public GameObject system;
	public GameObject cammusic;
	public GameObject camsound;
	public GameObject title_name;
	public GameObject title_setting;
	public GameObject cloud1;
	public GameObject cloud2;

	int sound;
	int music;
	// Use this for initialization
	void Start () {
		// The title scales up from zero over 2 seconds. The clouds move to local x 3.3 and -3.3
		// over 20 seconds and back, repeating forever.
		iTween.ScaleFrom(title_name,iTween.Hash("scale",new Vector3(0f,0f,0f),"time",2));
		LeanTween.moveLocalX (cloud1, 3.3f, 20).setLoopPingPong ();
		LeanTween.moveLocalX (cloud2, -3.3f, 20).setLoopPingPong ();

		// Writing the default 1 here means later scenes that read key_sound with GetInt find an
		// explicit value instead of 0.
		if (PlayerPrefs.HasKey ("key_sound")) {
			sound = PlayerPrefs.GetInt("key_sound");
		} else {
			sound = 1;
			PlayerPrefs.SetInt("key_sound",sound);
		}
		if (PlayerPrefs.HasKey ("key_music")) {
			music = PlayerPrefs.GetInt("key_music");
		} else {
			music = 1;
			PlayerPrefs.SetInt("key_music",music);
		}

		if(music==0){
			cammusic.SetActive(true);
			
		} else {
			cammusic.SetActive(false);
		}
		
		if(sound==0){
			
			camsound.SetActive(true);
			
		} else {
			camsound.SetActive(false);
		}

	}
	
	// Update is called once per frame
	void Update () {
		if(PlayerPrefs.GetInt("key_music")==0){
			music_menu.mute = true;
		}else{
			music_menu.mute = false;
		}
	}

	void OnEnable(){
		newgame.OnClick += Onclicknewgame;
		menuright.OnClick += Onclickmenuright;
		menucenter.OnClick += Onclickmenucenter;
		buttonSetting.OnClick += OnclickbuttonSetting;
		buttonsound.OnClick += Onclickbuttonsound;
		buttonmusic.OnClick += Onclickbuttonmusic;
		menurate.OnClick += OnclickRate;
	}
	void OnDisable(){
		newgame.OnClick -= Onclicknewgame;
		menuright.OnClick -= Onclickmenuright;
		menucenter.OnClick -= Onclickmenucenter;
		buttonSetting.OnClick -= OnclickbuttonSetting;
		buttonsound.OnClick -= Onclickbuttonsound;
		buttonmusic.OnClick -= Onclickbuttonmusic;
		menurate.OnClick -= OnclickRate;
	}
	bool ShouldUniRateOpenRatePage() {
		return true;
	}

	void Onclicknewgame(){
		Application.LoadLevel("map");
	}
	void Onclickmenuright(){
		Application.LoadLevel("shop");
	}
	void OnclickRate(){

		UniRate.Instance.RateIfNetworkAvailable();

	}
	void Onclickmenucenter(){
		// Stored value n loads scene map(n+1) and copies n into StaticArray.checklevel; for
		// example, 3 loads map4. A missing key reads as 0 and loads map1. Values outside 0 to 8
		// leave the menu as it is.
		switch (PlayerPrefs.GetInt ("level_map")) {
		case 0:
			StaticArray.checklevel = PlayerPrefs.GetInt ("level_map");
			Application.LoadLevel("map1");
			break;
		case 1:
			StaticArray.checklevel = PlayerPrefs.GetInt ("level_map");
			Application.LoadLevel("map2");
			break;
		case 2:
			StaticArray.checklevel = PlayerPrefs.GetInt ("level_map");
			Application.LoadLevel("map3");
			break;
		case 3:
			StaticArray.checklevel = PlayerPrefs.GetInt ("level_map");
			Application.LoadLevel("map4");
			break;
		case 4:
			StaticArray.checklevel = PlayerPrefs.GetInt ("level_map");
			Application.LoadLevel("map5");
			break;
		case 5:
			StaticArray.checklevel = PlayerPrefs.GetInt ("level_map");
			Application.LoadLevel("map6");
			break;
		case 6:
			StaticArray.checklevel = PlayerPrefs.GetInt ("level_map");
			Application.LoadLevel("map7");
			break;
		case 7:
			StaticArray.checklevel = PlayerPrefs.GetInt ("level_map");
			Application.LoadLevel("map8");
			break;
		case 8:
			StaticArray.checklevel = PlayerPrefs.GetInt ("level_map");
			Application.LoadLevel("map9");
			break;
		}
	}
	void OnclickbuttonSetting(){
		// Toggles the settings panel; the title pop-in plays only when the panel opens.
		if (system.activeSelf) {
			system.SetActive(false);

		}
		else if(!system.activeSelf){
			system.SetActive(true);
			iTween.ScaleFrom(title_setting,iTween.Hash("scale",new Vector3(0f,0f,0f),"time",1));
		}
	}
	void Onclickbuttonmusic(){
		// Uses the same 0/1 flip as Onclickbuttonsound. A value of 0 shows cammusic and, through
		// Update, mutes the menu music.
		if(music == 0){
			cammusic.SetActive(false);
			music = 1;
			PlayerPrefs.SetInt("key_music",music);
		}else{
			cammusic.SetActive(true);
			music = 0;
			PlayerPrefs.SetInt("key_music",music);
		}
	}
	void Onclickbuttonsound(){
		if(sound == 0){
			camsound.SetActive(false);
			sound = 1;
			PlayerPrefs.SetInt("key_sound",sound);
		}else{
			camsound.SetActive(true);
			sound = 0;
			PlayerPrefs.SetInt("key_sound",sound);
		}
	}
	
	
}
