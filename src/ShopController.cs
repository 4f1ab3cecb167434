/*
 * Runs a shop screen where one of three upgrades is selected at a time and the buy button raises
 * that upgrade's counter, stored in PlayerPrefs. checkShop holds the selection. Each selection
 * handler sets it, pulses its own icon with a looping scale tween, stops and resets the other two
 * icons, and shows a description. Start shows a banner ad, selects double money by default, and
 * loads each counter or seeds it at 1. Back loads the "menu" scene and removes the banner.
 */
using UnityEngine;

public class ShopController : MonoBehaviour {

	public tk2dUIItem back;
	public tk2dUIItem buy;
	public tk2dUIItem buy_double;
	public tk2dUIItem buy_lightning;
	public tk2dUIItem buy_ice;
	public GameObject money;
	public GameObject IceIcon;
	public GameObject lightning;

	public tk2dTextMesh DescriptionText;
	/// <summary>
	/// Selected upgrade: 1 double money, 2 lightning, 3 ice; read by OnClickbuy.
	/// </summary>
	int checkShop;
	/// <summary>
	/// Counters mirror PlayerPrefs; with no saved key each starts at 1, so a first purchase makes
	/// it 2.
	/// </summary>
	int double_money;
	int skill_lightning;
	int skill_ice;

	// Use this for initialization
	void Start () {
		AdMobAndroid.init("YOUR_ADMOB_BANNER_AD_UNIT_ID");
		AdMobAndroid.createBanner(AdMobAndroidAd.phone320x50,AdMobAdPlacement.BottomCenter);
		checkShop = 1;
		// Preselects double money, so buy acts on it before any other choice.
		OnClickmoney ();

		if (PlayerPrefs.HasKey ("double_money")) {
			double_money = PlayerPrefs.GetInt ("double_money");
		} else {
			double_money = 1;
			PlayerPrefs.SetInt("double_money",double_money);
		}

		// The key is spelled "skil_lightning" here and in OnClickbuy; both must match.
		if (PlayerPrefs.HasKey ("skil_lightning")) {
			skill_lightning = PlayerPrefs.GetInt ("skil_lightning");
		} else {
			skill_lightning = 1;
			PlayerPrefs.SetInt("skil_lightning",skill_lightning);
		}
		if (PlayerPrefs.HasKey ("skill_ice")) {
			skill_ice = PlayerPrefs.GetInt ("skill_ice");
		} else {
			skill_ice = 1;
			PlayerPrefs.SetInt("skill_ice",skill_ice);
		}
	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// Subscribing here and removing in OnDisable keeps handlers from stacking when the object is
	/// re-enabled.
	/// </summary>
	void OnEnable(){
		back.OnClick += OnClickback;
		buy.OnClick += OnClickbuy;
		buy_double.OnClick += OnClickmoney;
		buy_lightning.OnClick += OnClicklightning;
		buy_ice.OnClick += OnClickice;
	}
	void OnDisable(){
		back.OnClick -= OnClickback;
		buy.OnClick -= OnClickbuy;
		buy_double.OnClick -= OnClickmoney;
		buy_lightning.OnClick -= OnClicklightning;
		buy_ice.OnClick -= OnClickice;
	}

	void OnClickback(){
		Application.LoadLevel ("menu");
		AdMobAndroid.destroyBanner();
	}
	void OnClickbuy(){
		// Any other checkShop value buys nothing.
		switch (checkShop) {
		case 1:
			double_money = double_money + 1;
			PlayerPrefs.SetInt("double_money",double_money);
			break;
		case 2:
			skill_lightning = skill_lightning + 1;
			PlayerPrefs.SetInt("skil_lightning",skill_lightning);
			break;
		case 3:
			skill_ice = skill_ice + 1;
			PlayerPrefs.SetInt("skill_ice",skill_ice);
			break;
		}
	}
	void OnClickmoney(){
		checkShop = 1;
		// Repeats a half-second shrink toward 0.7 until cancelled.
		LeanTween.scale (money, new Vector3 (0.7f, 0.7f, 0), 0.5f).setLoopClamp ();

		// Resetting scale to 1 after cancelling keeps a stopped icon from staying mid-shrink.
		LeanTween.cancel (lightning);
		lightning.transform.localScale = new Vector3(1,1,0);
		LeanTween.cancel (IceIcon);
		IceIcon.transform.localScale = new Vector3(1,1,0);

		DescriptionText.text = "You will have double money";
		// Commit applies the new text to the mesh.
		DescriptionText.Commit ();
	}
	void OnClicklightning(){
		checkShop = 2;
		LeanTween.scale(lightning, new Vector3(0.7f, 0.7f, 0), 0.5f).setLoopClamp();

		LeanTween.cancel (money);
		money.transform.localScale = new Vector3(1,1,0);
		LeanTween.cancel (IceIcon);
		IceIcon.transform.localScale = new Vector3(1,1,0);

		DescriptionText.text = "You will create a skill with big damage";
		DescriptionText.Commit ();
	}

	void OnClickice(){
		checkShop = 3;
		LeanTween.scale (IceIcon, new Vector3 (0.7f, 0.7f, 0), 0.5f).setLoopClamp ();

		LeanTween.cancel (money);
		money.transform.localScale = new Vector3(1,1,0);
		LeanTween.cancel (lightning);
		lightning.transform.localScale = new Vector3(1,1,0);
	
		DescriptionText.text = "Snow will fall. If snow fall down monster, monster will die and stop in short time";
		DescriptionText.Commit ();
	}

}
