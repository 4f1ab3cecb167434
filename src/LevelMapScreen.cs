/*
 * Runs the level-select screen: on start it shows a bottom banner ad, reads saved progress from
 * PlayerPrefs and opens the map buttons the player has reached. Clicks arrive through tk2dUIItem
 * events, which are wired in OnEnable and removed in OnDisable. Each map click loads that map's
 * scene, stores its index in StaticArray and removes the banner.
 */
using UnityEngine;

public class LevelMapScreen : MonoBehaviour {

	public tk2dUIItem back;
	public tk2dUIItem helpme;
	public tk2dUIItem Map2Button;
	public tk2dUIItem Map3Button;
	public tk2dUIItem Map4Button;
	public tk2dUIItem Map5Button;
	public tk2dUIItem Map6Button;
	public tk2dUIItem Map7Button;
	public tk2dUIItem Map8Button;
	public tk2dUIItem Map9Button;

	public GameObject systemOpenMap2;
	public GameObject[] unlockMap;

	/// <summary>
	/// Number of maps open for play; that many leading unlockMap entries are cleared in Start.
	/// </summary>
	private int unlock;
	/// <summary>
	/// Saved level_map value; unlock is raised so that it always exceeds this.
	/// </summary>
	private int level;

	// Use this for initialization
	void Start () {
		//Admob
		AdMobAndroid.init ("YOUR_ADMOB_AD_UNIT_ID");
		AdMobAndroid.createBanner (AdMobAndroidAd.phone320x50, AdMobAdPlacement.BottomCenter);
		// On first run level starts at 0 and is saved, so later reads find the key.
		if (PlayerPrefs.HasKey("level_map")) {
			level = PlayerPrefs.GetInt("level_map");
		}else{
			level = 0;
			PlayerPrefs.SetInt("level_map", level);
		}
		if (PlayerPrefs.HasKey("unlock_map")) {
			unlock = PlayerPrefs.GetInt("unlock_map");
			// Keeps unlock above level: a saved level of 3 with unlock 2 gives unlock 4, which is
			// written back.
			if(level >= unlock)
			{
				unlock = level+1;
				PlayerPrefs.SetInt("unlock_map", unlock);
			}
		}else{
			unlock = 1;
			PlayerPrefs.SetInt("unlock_map", unlock);
		}

		// Hides the lock overlay of each open map and enables its parent's collider so the button
		// takes clicks; unlockMap needs at least unlock entries.
		for(int i=0; i<unlock;i++)
		{
			unlockMap[i].SetActive(false);
			unlockMap[i].transform.parent.gameObject.GetComponent<Collider>().enabled = true;
		}
	}
	
	// Update is called once per frame
	void Update () {


	
	}

	/// <summary>
	/// OnDisable removes these same handlers, so re-enabling the screen does not call them twice.
	/// </summary>
	void OnEnable() { 
		back.OnClick += OnClickBack;
		helpme.OnClick += OnClickHelp;
		Map2Button.OnClick += OnClickMap2;
		Map3Button.OnClick += OnClickMap3;
		Map4Button.OnClick += OnClickMap4;
		Map5Button.OnClick += OnClickMap5;
		Map6Button.OnClick += OnClickMap6;
		Map7Button.OnClick += OnClickMap7;
		Map8Button.OnClick += OnClickMap8;
		Map9Button.OnClick += OnClickMap9;
	}
	void OnDisable() {
		back.OnClick -= OnClickBack;
		helpme.OnClick -= OnClickHelp;
		Map2Button.OnClick -= OnClickMap2;
		Map3Button.OnClick -= OnClickMap3;
		Map4Button.OnClick -= OnClickMap4;
		Map5Button.OnClick -= OnClickMap5;
		Map6Button.OnClick -= OnClickMap6;
		Map7Button.OnClick -= OnClickMap7;
		Map8Button.OnClick -= OnClickMap8;
		Map9Button.OnClick -= OnClickMap9;
	}
	
	void OnClickBack() {

		Application.LoadLevel("menu");
		// Drops the banner created in Start when leaving this screen.
		AdMobAndroid.destroyBanner ();
	}
	void OnClickHelp() {
		Application.LoadLevel("help");
		// Help resets both StaticArray indices to 0.
		StaticArray.checklevel = 0;
		StaticArray.layerlevel = 0;
		AdMobAndroid.destroyBanner ();
	}
	void OnClickMap2() {
		Application.LoadLevel("map2");
		// Map N stores N-1 in both checklevel and layerlevel, so map2 stores 1.
		StaticArray.checklevel = 1;
		StaticArray.layerlevel = 1;
		AdMobAndroid.destroyBanner ();
	}
	void OnClickMap3() {
		Application.LoadLevel("map3");
		StaticArray.checklevel = 2;
		StaticArray.layerlevel = 2;
		AdMobAndroid.destroyBanner ();
	}
	void OnClickMap4() {
		Application.LoadLevel("map4");
		StaticArray.checklevel = 3;
		StaticArray.layerlevel = 3;
		AdMobAndroid.destroyBanner ();
	}
	void OnClickMap5() {
		Application.LoadLevel("map5");
		StaticArray.checklevel = 4;
		StaticArray.layerlevel = 4;
		AdMobAndroid.destroyBanner ();
	}
	void OnClickMap6() {
		Application.LoadLevel("map6");
		StaticArray.checklevel = 5;
		StaticArray.layerlevel = 5;
		AdMobAndroid.destroyBanner ();
	}
	void OnClickMap7() {
		Application.LoadLevel("map7");
		StaticArray.checklevel = 6;
		StaticArray.layerlevel = 6;
		AdMobAndroid.destroyBanner ();
	}
	void OnClickMap8() {
		Application.LoadLevel("map8");
		StaticArray.checklevel = 7;
		StaticArray.layerlevel = 7;
		AdMobAndroid.destroyBanner ();
	}
	void OnClickMap9() {
		Application.LoadLevel("map9");
		StaticArray.checklevel = 8;
		StaticArray.layerlevel = 8;
		AdMobAndroid.destroyBanner ();
	}
}
