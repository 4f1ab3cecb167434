// The Unity host's part, which the engine plays for these scripts: it builds each scene that they load by name,
// its fields filled as the inspector would (objects with no art are blank), runs frames of game time, and carries
// out a player's typed lines. The tests load their scenes through this same code.
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Keeps the loaded scene's name; every wait, click and load advances game time in whole 0.1 s
/// frames.
/// </summary>
public static class Host {
	/// <summary>
	/// Run compares this with Application.loadedLevelName to see whether a click asked for another
	/// scene.
	/// </summary>
	public static string scene;
	const float frame = 0.1f;

	/// <summary>
	/// Clear goes first, so the old scene's objects compare equal to null and its coroutines stop
	/// before new objects join Engine.objects; LoadLevel sets loadedLevelName to this name so Run
	/// sees no change.
	/// </summary>
	public static void Load (string name) {
		Engine.Clear ();
		Application.LoadLevel (name);
		scene = name;
		switch (name) {
		case "menu": Menu (); break;
		case "map": Map (); break;
		case "shop": Shop (); break;
		default: Level (); break;
		}
		// This first frame wakes and starts the new scene's active scripts and runs one Update.
		Engine.Frame (frame);
	}

	// A button's name (with its owner's before it where two share it), "wait N" or "touch A B".
	public static void Run (string line) {
		// Repeated spaces are dropped; a blank line returns with no frame passing.
		var words = line.Split (new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return;
		if (words[0] == "wait") {
			// "wait 1" runs 1 / 0.1 = 10 frames; a wait under half a frame rounds to 0 and runs
			// none.
			for (int i = (int)Math.Round (float.Parse (words[1]) / frame); i > 0; i--) Engine.Frame (frame);
			return;
		}
		// "touch x" has only two words, so Click reads it as button x under a parent named touch.
		if (words[0] == "touch" && words.Length == 3) Touch (words[1], words[2]);
		else Click (words);
		// After a scene change, Load builds the new scene and runs its first frame in place of the
		// usual frame after a click.
		if (Application.loadedLevelName != scene) Load (Application.loadedLevelName);
		else Engine.Frame (frame);
	}

	// B enters A's trigger, as the engine's physics tells two objects on screen whose colliders meet.
	static void Touch (string a, string b) {
		// Each name takes the first match in Engine.objects order; a missing Collider2D gives
		// null, not true, so it counts as not found. If both are found, A's scripts get
		// OnTriggerEnter2D with B's collider.
		var found = new[] { a, b }.Select (name => Engine.objects.FirstOrDefault (o => o.name == name && Shown (o) && o.GetComponent<Collider2D> ()?.enabled == true)).ToArray ();
		if (found.Contains (null)) Console.WriteLine ("no " + a + " and " + b + " with colliders on screen");
		else found[0].SendMessage ("OnTriggerEnter2D", found[1].GetComponent<Collider2D> ());
	}

	/// <summary>
	/// Two words also match the parent's name: when the pause and upgrade panels both show, "close"
	/// alone prints "which one? systemPause close, upgrade close", and "upgrade close" picks one.
	/// </summary>
	static void Click (string[] words) {
		var items = Engine.objects.Where (o => Shown (o) && o.name == words.Last () && (words.Length == 1 || o.transform.parent?.gameObject.name == words[0]))
			.Select (o => o.GetComponent<tk2dUIItem> ()).Where (item => item != null).ToList ();
		if (items.Count == 1) items[0].Click ();
		else Console.WriteLine (items.Count == 0 ? "no button " + string.Join (" ", words) + " on screen"
			: "which one? " + string.Join (", ", items.Select (item => item.transform.parent.gameObject.name + " " + item.gameObject.name)));
	}

	// On screen: active, and not moved out of the view (the upgrade panel waits at y 5).
	static bool Shown (GameObject o) => o.activeSelf && o.transform.position.y < 5 && (o.transform.parent == null || Shown (o.transform.parent.gameObject));

	/// <summary>
	/// Screen text after each line: shown text meshes with their text, buttons by name, and the
	/// rest grouped by name, e.g. two bullet copies as "bullet(Clone) x2" with the first one's
	/// note.
	/// </summary>
	public static string Screen () {
		var shown = Engine.objects.Where (Shown).ToList ();
		return "scene: " + scene
			+ "\ntexts: " + string.Join (", ", shown.Select (o => o.GetComponent<tk2dTextMesh> ()).Where (t => t != null).Select (t => t.gameObject.name + " " + t.text))
			+ "\nbuttons: " + string.Join (", ", shown.Where (o => o.GetComponent<tk2dUIItem> () != null).Select (o => o.name))
			+ "\nshown: " + string.Join (", ", shown.Where (o => o.GetComponent<tk2dUIItem> () == null && o.GetComponent<tk2dTextMesh> () == null).GroupBy (o => o.name)
				.Select (g => g.Key + (g.Count () > 1 ? " x" + g.Count () : "") + Note (g.First ())));
	}

	// What a player sees or hears of an object beside its name.
	static string Note (GameObject o) => o.GetComponent<dichuyen> () is dichuyen m ? " (health " + m.health + ")"
		: o.GetComponent<AudioSource> ()?.mute == true ? " (muted)" : "";

	/// <summary>
	/// The GameObject constructor adds it to Engine.objects; setting the parent also lists it as a
	/// child, so Destroy on the parent removes it too.
	/// </summary>
	static GameObject Obj (string name, GameObject parent = null) {
		var o = new GameObject (name);
		if (parent != null) o.transform.parent = parent.transform;
		return o;
	}

	/// <summary>
	/// Its scripts, even ones added later, stay asleep through Engine.Frame until SetActive(true)
	/// wakes them.
	/// </summary>
	static GameObject Hidden (string name, GameObject parent = null) {
		var o = Obj (name, parent);
		o.SetActive (false);
		return o;
	}

	// A prefab is an asset, not an object of the scene: Instantiate copies it into the scene.
	static GameObject Prefab (string name) {
		// Out of Engine.objects it never runs, shows or is found, yet Instantiate can still copy
		// its components.
		var o = new GameObject (name);
		Engine.objects.Remove (o);
		return o;
	}

	static tk2dUIItem Button (string name, GameObject parent = null) {
		var o = Obj (name, parent);
		o.AddComponent<Collider> ();
		return o.AddComponent<tk2dUIItem> ();
	}

	static tk2dTextMesh Text (string name, GameObject parent = null) => Obj (name, parent).AddComponent<tk2dTextMesh> ();

	/// <summary>
	/// The settings buttons are children of the hidden system object, so Click and Screen skip them
	/// until it is activated.
	/// </summary>
	static void Menu () {
		var menu = Obj ("menu").AddComponent<MainMenuController> ();
		menu.music_menu = Obj ("music_menu").AddComponent<AudioSource> ();
		menu.title_name = Obj ("title_name");
		menu.cloud1 = Obj ("cloud1");
		menu.cloud2 = Obj ("cloud2");
		menu.newgame = Button ("newgame");
		menu.menucenter = Button ("menucenter");
		menu.menuright = Button ("menuright");
		menu.menurate = Button ("menurate");
		menu.buttonSetting = Button ("buttonSetting");
		menu.system = Hidden ("system");
		menu.title_setting = Obj ("title_setting", menu.system);
		menu.buttonsound = Button ("buttonsound", menu.system);
		menu.buttonmusic = Button ("buttonmusic", menu.system);
		menu.camsound = Obj ("camsound", menu.system);
		menu.cammusic = Obj ("cammusic", menu.system);
	}

	// Each map button starts locked: its lock icon shows and its Collider takes no click until Start unlocks it.
	static void Map () {
		var map = Obj ("map").AddComponent<LevelMapScreen> ();
		map.back = Button ("back");
		map.systemOpenMap2 = Hidden ("systemOpenMap2");
		// Range(2, 8) yields 2 to 9, so helpme pairs with lock1 and Map2Button ... Map9Button with
		// lock2 ... lock9.
		map.unlockMap = new GameObject[9];
		var names = new[] { "helpme" }.Concat (Enumerable.Range (2, 8).Select (i => "Map" + i + "Button")).ToArray ();
		for (int i = 0; i < 9; i++) {
			var button = Button (names[i]);
			button.GetComponent<Collider> ().enabled = false;
			map.unlockMap[i] = Obj ("lock" + (i + 1), button.gameObject);
			// Stored through reflection in the LevelMapScreen field of the same name; a name with
			// no such public field leaves GetField null and SetValue throws.
			typeof (LevelMapScreen).GetField (names[i]).SetValue (map, button);
		}
	}

	static void Shop () {
		var shop = Obj ("shop").AddComponent<ShopController> ();
		shop.back = Button ("back");
		shop.buy = Button ("buy");
		shop.buy_double = Button ("buy_double");
		shop.buy_lightning = Button ("buy_lightning");
		shop.buy_ice = Button ("buy_ice");
		shop.money = Obj ("money");
		shop.lightning = Obj ("lightning");
		shop.IceIcon = Obj ("IceIcon");
		shop.DescriptionText = Text ("DescriptionText");
	}

	// One layout for every level ("help", "map1" ... "map9").
	static void Level () {
		var hud = Obj ("hud").AddComponent<LevelMapController> ();
		hud.music_menu = Obj ("music_menu").AddComponent<AudioSource> ();
		hud.textMeshGold = Text ("textMeshGold");
		hud.money = Button ("money");
		hud.textMeshMoney = Text ("textMeshMoney");
		hud.lightning = Button ("lightning");
		hud.textMeshLightning = Text ("textMeshLightning");
		hud.IceSkillButton = Button ("IceSkillButton");
		hud.textMeshIce = Text ("textMeshIce");
		hud.pause = Button ("pause");
		hud.moneyfly = Hidden ("moneyfly");
		// The pause panel's buttons, and yes and NoButton in the question panel nested inside it,
		// can be clicked only while every ancestor is active.
		hud.systemPause = Hidden ("systemPause");
		hud.close = Button ("close", hud.systemPause);
		hud.regame = Button ("regame", hud.systemPause);
		hud.backToMenu = Button ("backToMenu", hud.systemPause);
		hud.sound = Button ("sound", hud.systemPause);
		hud.camsound = Obj ("camsound", hud.systemPause);
		hud.music = Button ("music", hud.systemPause);
		hud.cammusic = Obj ("cammusic", hud.systemPause);
		hud.systemQuestion = Hidden ("systemQuestion", hud.systemPause);
		hud.yes = Button ("yes", hud.systemQuestion);
		hud.NoButton = Button ("NoButton", hud.systemQuestion);
		hud.systemSkill = Hidden ("systemSkill");
		// This Collider2D lets "touch systemSkill enemy" reach skill_light once the lightning area
		// shows.
		hud.systemSkill.AddComponent<Collider2D> ();
		hud.systemSkill.AddComponent<skill_light> ();
		hud.systemSkillIce = Hidden ("systemSkillIce");
		hud.systemSkillIce.AddComponent<skill_ice> ().slowly = Prefab ("snow");

		var audio = Obj ("audio").AddComponent<Audio> ();
		audio.pumpkingame1Sound = audio.gameObject.AddComponent<AudioSource> ();
		audio.shootGunSound = audio.gameObject.AddComponent<AudioSource> ();

		var pumpkin = Obj ("pumpkin");
		pumpkin.transform.position = new Vector3 (-3, 0, 0);
		pumpkin.AddComponent<Collider2D> ();
		pumpkin.AddComponent<tk2dSpriteAnimator> ();
		var health = pumpkin.AddComponent<pumpkingame> ();
		health.textMesh = Text ("textMesh", pumpkin);
		health.systemgameover = Hidden ("systemgameover");

		var box = Obj ("box");
		box.AddComponent<Collider2D> ().enabled = false;
		var t = Obj ("tower");
		t.AddComponent<tk2dSprite> ().SetSprite ("tower1");
		t.AddComponent<tk2dSpriteAnimator> ();
		t.AddComponent<Collider> ();
		var gun = t.AddComponent<tower> ();
		gun.buttonupdate = t.AddComponent<tk2dUIItem> ();
		gun.box = box;
		gun.LevelTwoVisual = Hidden ("LevelTwoVisual", t);
		gun.LevelThreeVisual = Hidden ("LevelThreeVisual", t);
		Obj ("headgun", t);
		gun.animator_idle_name = "idle";
		gun.animator_attack_name = "attack";
		gun.arrayDame = new[] { 20, 40, 60 };
		gun.updateTower1 = 200;
		gun.updateTower2 = 250;
		gun.sellupdateTower = 50;
		gun.sellupdateTower1 = 150;
		gun.sellupdateTower2 = 250;
		gun.speedBullet = 1;
		// Each Instantiate copy gets a Rigidbody2D to push and a trigger whose projectile damages
		// Enemy-tagged objects.
		gun.bulletPrefab = Prefab ("bullet");
		gun.bulletPrefab.AddComponent<Rigidbody2D> ();
		gun.bulletPrefab.AddComponent<Collider2D> ();
		gun.bulletPrefab.AddComponent<projectile> ();

		var panel = Obj ("upgrade");
		// Children keep y 0, since Transform has no local position, so this y of 5 hides them only
		// through Shown's parent check.
		panel.transform.position = new Vector3 (0, 5, 0);
		var upgrade = panel.AddComponent<update> ();
		upgrade.sprite = Obj ("sprite", panel).AddComponent<tk2dSprite> ();
		upgrade.buttonupdate = Button ("buttonupdate", panel);
		upgrade.updateColor = upgrade.buttonupdate.gameObject;
		upgrade.updateColor.AddComponent<tk2dSprite> ();
		upgrade.textMeshUpdate = Text ("textMeshUpdate", panel);
		upgrade.sell = Button ("sell", panel);
		upgrade.textMeshSell = Text ("textMeshSell", panel);
		upgrade.close = Button ("close", panel);
		upgrade.systemMax = Hidden ("systemMax", panel);

		// enemy at (1, 0): 400 health, 10 gold; enemy2 at (0, 1): 20 health, 20 gold; each pays
		// its gold times double_money on death.
		Monster ("enemy", 1, 0, 400, 10);
		Monster ("enemy2", 0, 1, 20, 20);
		// Tagged EnemyBoss and with no dichuyen, so projectile, which acts only on the Enemy tag,
		// ignores it.
		var boss = Obj ("boss");
		boss.tag = "EnemyBoss";
		boss.transform.position = new Vector3 (4, 0, 0);
		boss.AddComponent<Collider2D> ();
	}

	// Monsters in the tower's range; they don't walk, a touch brings one to the pumpkin.
	static void Monster (string name, float x, float y, int health, int gold) {
		var o = Obj (name);
		o.tag = "Enemy";
		o.transform.position = new Vector3 (x, y, 0);
		o.AddComponent<Collider2D> ();
		var monster = o.AddComponent<dichuyen> ();
		monster.health = health;
		monster.gold = gold;
	}
}
