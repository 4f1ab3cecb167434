// One test a job, played through the example's host by a player's clicks, frames and touches; then the rules
// that the jobs rest on. The game keeps static state, so the tests run one at a time from a fresh start.
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Tests drive the game the way the example's console loop does: Host.Load picks a scene, and each
/// line handed to Host.Run is a button name, a "wait" with seconds, or a "touch" naming two
/// objects. After each step a test reads the outcome from several places: objects found by name in
/// Engine.objects, saved PlayerPrefs keys, StaticArray fields, Time.timeScale and Host.scene. xUnit
/// builds a new instance for every test, so the constructor runs before each one and resets the
/// saved and static values that scenes read while loading.
/// </summary>
public class GameTests {
	public GameTests () {
		// Wiping the prefs makes every saved key read as its default, so each test sets only the
		// keys it needs before calling Host.Load.
		PlayerPrefs.DeleteAll ();
		StaticArray.totalGold = 500;
		StaticArray.double_money = 1;
		StaticArray.checklevel = 0;
		StaticArray.gameover = false;
		// Pausing and game over leave timeScale at 0, and it is static, so it would carry into the
		// next test without this reset.
		Time.timeScale = 1;
	}

	static void Play (params string[] lines) {
		foreach (var line in lines) Host.Run (line);
	}

	/// <summary>
	/// First throws if no object has the name, so a missing object fails the test at the lookup.
	/// </summary>
	static GameObject Get (string name) => Engine.objects.First (o => o.name == name);
	static string Text (string name) => Get (name).GetComponent<tk2dTextMesh> ().text;
	static int Health (string monster) => Get (monster).GetComponent<dichuyen> ().health;

	[Fact]
	public void MenuSettingsFlipSoundAndMusic () {
		Host.Load ("menu");
		Play ("buttonSetting", "buttonsound", "buttonmusic");
		Assert.True (Get ("system").activeSelf);
		// After one press of each button, both keys read 0 and their cam objects show; the next
		// block's single sound press brings key_sound back to 1.
		Assert.Equal (0, PlayerPrefs.GetInt ("key_sound") + PlayerPrefs.GetInt ("key_music"));
		Assert.True (Get ("camsound").activeSelf && Get ("cammusic").activeSelf);
		Assert.True (Get ("music_menu").GetComponent<AudioSource> ().mute);
		Play ("buttonsound", "buttonSetting");
		Assert.Equal (1, PlayerPrefs.GetInt ("key_sound"));
		Assert.False (Get ("camsound").activeSelf || Get ("system").activeSelf);
		Assert.True (Get ("music_menu").GetComponent<AudioSource> ().mute);
	}

	/// <summary>
	/// Each scene number is one more than the saved level, so level 4 opens map5, and checklevel
	/// takes the saved level.
	/// </summary>
	[Theory]
	[InlineData ("newgame", 0, "map")]
	[InlineData ("menuright", 0, "shop")]
	[InlineData ("menucenter", 4, "map5")]
	public void MenuButtonsLoadTheirScene (string button, int level, string scene) {
		PlayerPrefs.SetInt ("level_map", level);
		Host.Load ("menu");
		Play (button);
		Assert.Equal (scene, Host.scene);
		Assert.Equal (level, StaticArray.checklevel);
	}

	[Fact]
	public void LevelMapUnlocksUpToTheSavedProgress () {
		// With unlock_map 1 and level_map 2, lock3 opens while lock4 stays. Map4Button leaves the
		// scene unchanged, and Map3Button loads map3 with checklevel 2.
		PlayerPrefs.SetInt ("unlock_map", 1);
		PlayerPrefs.SetInt ("level_map", 2);
		Host.Load ("map");
		Assert.False (Get ("lock3").activeSelf);
		Assert.True (Get ("lock4").activeSelf);
		Play ("Map4Button");
		Assert.Equal ("map", Host.scene);
		Play ("Map3Button");
		Assert.Equal ("map3", Host.scene);
		Assert.Equal (2, StaticArray.checklevel);
		Host.Load ("map");
		Play ("back");
		Assert.Equal ("menu", Host.scene);
	}

	[Fact]
	public void LevelMapFirstVisitUnlocksOnlyHelp () {
		// With no saved progress, Map2Button does nothing, and only help opens; that visit sets
		// unlock_map to 1.
		Host.Load ("map");
		Play ("Map2Button");
		Assert.Equal ("map", Host.scene);
		Play ("helpme");
		Assert.Equal ("help", Host.scene);
		Assert.Equal (1, PlayerPrefs.GetInt ("unlock_map"));
	}

	[Theory]
	[InlineData ("buy_double", "double money", "double_money", "textMeshMoney")]
	[InlineData ("buy_lightning", "big damage", "skil_lightning", "textMeshLightning")]
	[InlineData ("buy_ice", "Snow will fall", "skill_ice", "textMeshIce")]
	public void ShopBuyAddsOneToTheChosenStock (string item, string description, string key, string stock) {
		Host.Load ("shop");
		Play (item);
		Assert.Contains (description, Text ("DescriptionText"));
		// Each item starts with a stock of 1, so two buys give 3, and the three keys sum to 3 + 1
		// + 1 = 5.
		Play ("buy", "buy");
		Assert.Equal (3, PlayerPrefs.GetInt (key));
		Assert.Equal (5, new[] { "double_money", "skil_lightning", "skill_ice" }.Sum (PlayerPrefs.GetInt));
		// The new stock is checked on a level's HUD, reached through the menu, the map and help.
		Play ("back", "newgame", "helpme");
		Assert.Equal ("3", Text (stock));
	}

	[Fact]
	public void LevelHudPausesAndGoesBackToMenu () {
		Host.Load ("help");
		Assert.Equal (new[] { "500", "1", "1", "1" }, new[] { "textMeshGold", "textMeshMoney", "textMeshLightning", "textMeshIce" }.Select (Text));
		Play ("tower", "buttonupdate", "pause");
		// The upgrade label reads 200, so 500 - 200 leaves 300 gold.
		Assert.Equal ("300", Text ("textMeshGold"));
		Assert.Equal (0, Time.timeScale);
		Play ("close");
		Assert.Equal (1, Time.timeScale);
		Assert.False (Get ("systemPause").activeSelf);
		// NoButton closes the question panel and stays in the level; only "yes" returns to the
		// menu. Gold is back at 500 and timeScale at 1 by then.
		Play ("pause", "backToMenu", "NoButton");
		Assert.False (Get ("systemQuestion").activeSelf);
		Play ("backToMenu", "yes");
		Assert.Equal ("menu", Host.scene);
		Assert.Equal (500, StaticArray.totalGold);
		Assert.Equal (1, Time.timeScale);
	}

	[Fact]
	public void PausePanelSoundMusicAndRegame () {
		Host.Load ("help");
		Play ("money", "pause", "sound");
		Assert.True (Get ("music_menu").GetComponent<AudioSource> ().mute);
		Play ("music");
		Assert.Equal (2, PlayerPrefs.GetInt ("key_sound") + PlayerPrefs.GetInt ("key_music"));
		Assert.False (Get ("camsound").activeSelf || Get ("cammusic").activeSelf || Get ("music_menu").GetComponent<AudioSource> ().mute);
		Play ("regame");
		Assert.Equal ("map", Host.scene);
		Assert.Equal (1, StaticArray.double_money);
		Assert.Equal (1, Time.timeScale);
	}

	[Fact]
	public void SkillsSpendOneAndActForTheirTime () {
		Host.Load ("help");
		// The test expects these clicks and touches to leave the gold at 540 and every stock at 0,
		// with all three effect objects showing.
		Play ("money", "lightning", "touch systemSkill enemy", "touch systemSkill enemy2", "IceSkillButton");
		Assert.False (Get ("money").GetComponent<Collider> ().enabled);
		Assert.Equal (100, Health ("enemy"));
		Assert.Equal ("540", Text ("textMeshGold"));
		Assert.Equal (new[] { "0", "0", "0" }, new[] { "textMeshMoney", "textMeshLightning", "textMeshIce" }.Select (Text));
		Assert.True (Get ("systemSkill").activeSelf && Get ("systemSkillIce").activeSelf && Get ("moneyfly").activeSelf);
		// After 5 seconds both skill panels have closed, and clicking with no stock left changes
		// nothing. The only sign left of the ice skill is the 25 snow clones.
		Play ("wait 5", "lightning", "IceSkillButton");
		Assert.False (Get ("systemSkill").activeSelf || Get ("systemSkillIce").activeSelf);
		Assert.Equal (25, Engine.objects.Count (o => o.name == "snow(Clone)"));
		Assert.Equal (0, PlayerPrefs.GetInt ("skil_lightning") + PlayerPrefs.GetInt ("skill_ice"));
	}

	[Fact]
	public void DoubleMoneyEndsAfterItsTimeAndNeedsStock () {
		Host.Load ("help");
		// A second money click after the effect ends finds no stock, so double_money stays 1 and
		// the button's collider is enabled again.
		Play ("money", "wait 1000", "money");
		Assert.True (Get ("money").GetComponent<Collider> ().enabled);
		Assert.False (Get ("moneyfly").activeSelf);
		Assert.Equal (1, StaticArray.double_money);
		Assert.Equal (0, PlayerPrefs.GetInt ("double_money"));
	}

	[Fact]
	public void TowerShootsAMonsterInRange () {
		Host.Load ("help");
		Play ("wait 0.2");
		var bullet = Get ("bullet(Clone)");
		Assert.Equal (20, bullet.GetComponent<projectile> ().damage);
		Play ("touch bullet(Clone) enemy");
		Assert.Equal (380, Health ("enemy"));
		// Unity's overloaded == makes a destroyed object compare equal to null, which is how this
		// checks that the hit removed the bullet.
		Assert.True (bullet == null);
		Play ("wait 3", "touch bullet(Clone) enemy2");
		Assert.Equal (520, StaticArray.totalGold);
	}

	[Fact]
	public void UpgradePanelUpgradesAndSells () {
		Host.Load ("help");
		// At 100 gold the 200-gold upgrade fails, so LevelTwoVisual stays hidden.
		StaticArray.totalGold = 100;
		Play ("tower");
		Assert.Equal (new Vector3 (0, 0, 0), Get ("upgrade").transform.position);
		Assert.Equal ("tower1", Get ("sprite").GetComponent<tk2dSprite> ().CurrentSprite.name);
		Assert.Equal (new[] { "200", "50" }, new[] { Text ("textMeshUpdate"), Text ("textMeshSell") });
		Play ("buttonupdate");
		Assert.False (Get ("LevelTwoVisual").activeSelf);
		StaticArray.totalGold = 500;
		Play ("tower", "buttonupdate", "tower", "buttonupdate", "tower", "buttonupdate");
		// From 500 gold these three upgrade rounds leave 50, and the tower reaches
		// LevelThreeVisual with systemMax showing.
		Assert.Equal (50, StaticArray.totalGold);
		Assert.True (Get ("LevelThreeVisual").activeSelf && Get ("systemMax").activeSelf);
		Play ("sell");
		// Selling returns 250 (50 to 300) and re-enables the box collider so a new tower can be
		// placed.
		Assert.Equal (300, StaticArray.totalGold);
		Assert.True (Get ("box").GetComponent<Collider2D> ().enabled);
		Assert.DoesNotContain (Engine.objects, o => o.name == "tower");
	}

	[Theory]
	[InlineData ("enemy", 10)]
	[InlineData ("boss", 1)]
	public void PumpkinLosesHealthUntilGameOver (string monster, int touches) {
		Host.Load ("help");
		for (int i = 1; i <= touches; i++) {
			Assert.False (StaticArray.gameover);
			Play ("touch pumpkin " + monster);
			// Each enemy touch takes 1 of 10 (i = 1 gives 9/10), while one boss touch takes all 10
			// (i = 1 gives 0/10).
			Assert.Equal ((10 - i * 10 / touches) + "/10", Text ("textMesh"));
		}
		Assert.True (Get ("systemgameover").activeSelf && StaticArray.gameover);
		Assert.Equal (0, Time.timeScale);
		// The pumpkingame3 clip is expected only in the enemy case; after a boss touch the
		// animator clip is still null.
		Assert.Equal (monster == "enemy" ? "pumpkingame3" : null, Get ("pumpkin").GetComponent<tk2dSpriteAnimator> ().clip);
	}

	[Fact]
	public void SoundsPlayOnlyWhileSoundIsOn () {
		Host.Load ("help");
		var audio = Get ("audio").GetComponent<Audio> ();
		// The first shot and pumpkin hit happen with key_sound at its default of 0, so neither
		// clip plays. Once key_sound is set to 1, the next shot and hit play both clips.
		Play ("wait 0.2", "touch pumpkin enemy");
		Assert.False (audio.shootGunSound.isPlaying || audio.pumpkingame1Sound.isPlaying);
		PlayerPrefs.SetInt ("key_sound", 1);
		Play ("wait 2.2", "touch pumpkin enemy");
		Assert.True (audio.shootGunSound.isPlaying && audio.pumpkingame1Sound.isPlaying);
	}
}
