// The example host's scenes: what Unity's editor would have saved for "Men" and the levels "Game".."Game_5",
// built from code by the names and tags the scripts look up. Art and sound are blank placeholders.
using UnityEngine;
using UnityStandardAssets.Vehicles.Car;

public static class Scenes
{
	/// <summary>
	/// The order matters: a level's alternative coin gets UniqueItemID 1 plus its index here, so
	/// Game gets 1 and Game_5 gets 6.
	/// </summary>
	public static readonly string[] Levels = { "Game", "Game_1", "Game_2", "Game_3", "Game_4", "Game_5" };

	public static void Register()
	{
		Engine.Scenes["Men"] = Menu;
		// Each iteration has its own level variable, so each lambda builds the level it was
		// registered under.
		foreach (var level in Levels) Engine.Scenes[level] = () => Level(level);
	}

	/// <summary>
	/// A texture is only a 1x1 image with a name. The host reports draws by that name, which is how
	/// PrintScreen can drop "ButtonPic".
	/// </summary>
	static Texture2D Tex(string name) => new Texture2D(1, 1) { name = name };
	static AudioClip Clip(string name) => new AudioClip { name = name };

	/// <summary>
	/// The parent is set before localPosition. The Transform parent setter keeps the world
	/// position, so setting the offset afterwards makes x, y, z relative to the parent.
	/// </summary>
	static GameObject Obj(string name, float x, float y, float z, GameObject parent = null, string tag = null)
	{
		var go = new GameObject(name);
		if (tag != null) go.tag = tag;
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	/// <summary>
	/// Generic so one helper sizes both plain colliders and the CharacterController of the player
	/// and the monsters.
	/// </summary>
	static T Collider<T>(GameObject go, float radius) where T : Collider
	{
		var c = go.AddComponent<T>();
		c.radius = radius;
		return c;
	}

	/// <summary>
	/// A button is shown only while Stat's menu state equals showOn. Clicking it sets the state to
	/// sets and, when ap1 is non-zero, sets AP1 too. Every button has the same size and picture.
	/// </summary>
	static UniButton Button(string name, string text, int showOn, int sets, float x, float y, int ap1 = 0)
	{
		var b = Obj(name, 0, 0, 0).AddComponent<UniButton>();
		b.Text = text;
		b.ShowOnMenState = showOn;
		b.SetMenState = sets;
		b.SetAP1 = ap1;
		b.InsertPoint = new Vector2(x, y);
		b.Size = new Vector2(0.2f, 0.08f);
		b.ButtonPic = Tex("ButtonPic");
		return b;
	}

	/// <summary>The scene object every scene has: flow, statics, coins, sounds and the message line.</summary>
	static GameObject Common(bool menu)
	{
		// Menu and level scenes share this one object, which carries all of these components.
		var scene = Obj("Scene", 0, 0, 0);
		scene.AddComponent<Stat>();
		var stats = scene.AddComponent<UMStats>();
		stats.MainSceneName = "Game";
		stats.MainMenuName = "Men";
		stats.GoldenStar = Tex("GoldenStar");
		stats.RamTexture = Tex("RamTexture");
		stats.GearPic = Tex("GearPic");
		stats.ButtonPic = Tex("ButtonPic");
		scene.AddComponent<Connector>();
		scene.AddComponent<CoinsHandler>().CoinPic = Tex("Coin");
		var sounds = scene.AddComponent<UMSounds>();
		// Slot 0 is left unset, so sound IDs start at 1. PlaySoundID 5 plays "Fuel" and 6 plays
		// "Coin", as the level's items use.
		string[] clips = { "", "Click", "Buy", "Alarm", "Door", "Fuel", "Coin", "Crash", "Shot", "Ram" };
		for (int i = 1; i < clips.Length; i++) sounds.GameSounds[i] = Clip(clips[i]);
		if (menu) sounds.MainMenMusic = Clip("Menu Music");
		scene.AddComponent<UMMessageLine>();
		scene.AddComponent<EventHandler>();
		return scene;
	}

	/// <summary>The car's models that EventHandler shows by what is bought and equipped.</summary>
	static void Models(GameObject car)
	{
		// The models are plain children with no components.
		foreach (var name in new[] { "Car_1", "Car_2", "Car_3", "FuelTank 1", "Spikes", "Smoke" }) Obj(name, 0, 0, 0, car);
	}

	static void Menu()
	{
		Common(true);
		var car = Obj("Garage Car", 0, 0, 0);
		Models(car);
		// In the garage the weapon models hang straight under the car. In a level they sit under
		// the Turret.
		Obj("20_cannon", 0, 1, 0, car);
		Obj("MachineGun", 0, 1, 0, car);
		// From main state 0, Story and Bonus both open list 200 but set AP1 to 1 and 2. Missions
		// then set 201 to 205, the bonus mission sets 210, and Quit sets -1.
		Button("UniButton (Story)", "Story", 0, 200, 0.4f, 0.1f, 1);
		Button("UniButton (Bonus)", "Bonus", 0, 200, 0.4f, 0.2f, 2);
		Button("UniButton (Garage)", "Garage", 0, 2, 0.4f, 0.3f);
		Button("UniButton (Shop)", "Upgrades", 0, 3, 0.4f, 0.4f);
		Button("UniButton (Weapons)", "Weapons", 0, 4, 0.4f, 0.5f);
		Button("UniButton (Quit)", "Quit", 0, -1, 0.4f, 0.6f);
		// Mission i sits at height 0.1 x i, so missions 1 to 5 fill 0.1 to 0.5 and the bonus
		// mission takes 0.6.
		for (int i = 1; i <= 5; i++) Button("UniButton (mission " + i + ")", "Mission " + i, 200, 200 + i, 0.4f, 0.1f * i);
		Button("UniButton (Bonus m)", "Bonus mission", 200, 210, 0.4f, 0.6f);
		// Endless and To be continued set state 200, the state they are shown in, so clicking them
		// changes nothing.
		Button("UniButton(endless)", "Endless", 200, 200, 0.7f, 0.6f);
		Button("UniButton(to_be_cont)", "To be continued", 200, 200, 0.4f, 0.7f);
		// HP and Fuel show and set state 2, so they act as labels within the garage.
		Button("UniButton(ShowHP)", "HP", 2, 2, 0.1f, 0.1f);
		Button("UniButton(ShowGasoline)", "Fuel", 2, 2, 0.1f, 0.2f);
		Button("UniButton (UseGun)", "Use cannon", 2, 602, 0.1f, 0.4f);
		Button("UniButton (UseMG)", "Use machine gun", 2, 601, 0.1f, 0.5f);
		// Each button shows in a single state, so every sub-menu (200, 2, 3, 4) needs its own Back
		// button to state 0.
		foreach (int state in new[] { 200, 2, 3, 4 }) Button("UniButton (Back " + state + ")", "Back", state, 0, 0.75f, 0.85f);
		// Simple mode: one row an upgrade, its price the base times the level to buy.
		Upgrade(UpgradeSys.Simple, 2, "HP", 100, 2, 0.02f, 0.02f);
		Upgrade(UpgradeSys.Simple, 3, "Fuel", 50, 5, 0.02f, 0.17f);
		Upgrade(UpgradeSys.Simple, 5, "Reward", 80, 5, 0.02f, 0.32f);
		Upgrade(UpgradeSys.Simple, 6, "Magazine", 60, 3, 0.02f, 0.47f);
		Upgrade(UpgradeSys.Simple, 8, "Ram", 70, 5, 0.02f, 0.62f);
		// The rows step down by 0.15. The item number doubles as the prefs key "Item_N": 2 is HP,
		// 3 fuel, 5 reward, 6 magazine, 8 ram spikes, 9 ammo boxes.
		Upgrade(UpgradeSys.Simple, 9, "Ammo box", 20, 99, 0.02f, 0.77f);
		// Normal mode: each weapon is one level with its own price, opened in CoinsHandler.UpgradeScr.
		Upgrade(UpgradeSys.Normal, 1, "Cannon", 300, 1, 0.2f, 0.05f);
		Upgrade(UpgradeSys.Normal, 4, "Machine gun", 500, 1, 0.55f, 0.05f);
	}

	/// <summary>A Simple entry (menu state 3) covers levels 0..max; a Normal one (state 4) is the single level max.</summary>
	static void Upgrade(UpgradeSys mode, int item, string text, int cost, int max, float x, float y)
	{
		// Simple entries show on state 3 (Upgrades) and Normal ones on state 4 (Weapons).
		bool simple = mode == UpgradeSys.Simple;
		var u = Obj("UniUpgrade (" + text + ")", 0, 0, 0).AddComponent<UniUpgrade>();
		u.UpgradeSystem = mode;
		u.ShowOnMenState = simple ? 3 : 4;
		u.UpgradeID = item;
		u.UpgradeItemNo = item;
		u.UpgradeCost = cost;
		// A Simple entry starts at level 0 of max, for example (0, 5) for fuel. A Normal one is
		// already at its only level, (1, 1).
		u.UpgrLvlAndMaxLvl = new Vector2(simple ? 0 : max, max);
		u.PreviousSkillAndLvl = new Vector2(-1, 0);
		u.UpgradeText = new[] { text + " upgrade", text };
		u.InsertPoint = new Vector2(x, y);
		// Unlike Button, the size is a single float.
		u.Size = simple ? 0.08f : 0.1f;
		u.Ramka = Tex("Frame");
		u.UpgradeButton = Tex("BuyButton");
		u.UpgradeItemIcon = Tex(text + " icon");
		u.UpgradeEachLevel = Tex("LevelPip");
	}

	static void Level(string name)
	{
		// A level gets the shared scene object plus save/load, resource limits and the warp
		// controller.
		var scene = Common(false);
		scene.AddComponent<UMSaveLoad>();
		scene.AddComponent<BasicResMod>().MaxMonstersOnThisMap = 5;
		scene.AddComponent<WarpExitController>();
		// The kill quest exists only in Game, which needs 3 kills, and Game_1, which needs 5. Game
		// places exactly three zombies.
		if (name == "Game" || name == "Game_1") scene.AddComponent<QuestKillMonsters>().MonstersToKill = name == "Game" ? 3 : 5;
		// State 1000 is the pause menu, 3001 out of fuel, 3002 wrecked and 3003 won. Each state
		// shows one button, so they share a spot.
		Button("UniButton (Resume)", "Resume", 1000, 1001, 0.4f, 0.3f);
		Button("UniButton (Menu)", "Main menu", 1000, 1005, 0.4f, 0.45f);
		Button("UniButton (No fuel)", "Out of fuel - menu", 3001, 1005, 0.4f, 0.45f);
		Button("UniButton (Wrecked)", "Wrecked - menu", 3002, 1005, 0.4f, 0.45f);
		Button("UniButton (Won)", "Mission done - continue", 3003, 3010, 0.4f, 0.45f);

		var player = Player();
		// Blood is a prefab, so copies of it appear in the scene, named "Blood(Clone)".
		var blood = Engine.Prefab(Obj("Blood", 0, 0, 0));
		scene.AddComponent<Fireballs>().Blood = blood;

		var drops = scene.AddComponent<DropController>();
		drops.Drop[0] = Engine.Prefab(Obj("Drop (bullets)", 0, 0, 0));
		drops.IDOfDrop[0] = 39;

		// The main camera follows the car through SideCam. CamControl switches between two fixed
		// cameras that turn to look with CamLookingTo.
		var camera = Obj("Main Camera", 0, 3, -8);
		camera.AddComponent<Camera>();
		var side = camera.AddComponent<SideCam>();
		side.CamChange = Tex("CamChange");
		var cams = scene.AddComponent<CamControl>();
		cams.Cam1 = Obj("Camera 1", 0, 4, -10).AddComponent<Camera>();
		cams.Cam2 = Obj("Camera 2", 10, 4, 45).AddComponent<Camera>();
		cams.Cam1.gameObject.AddComponent<CamLookingTo>();
		cams.Cam2.gameObject.AddComponent<CamLookingTo>();

		// Only the first waypoint is handed to a monster. The other two exist so the waypoint tag
		// finds more than one.
		var w1 = Waypoint(-10, 30);
		Waypoint(10, 30);
		Waypoint(0, 40);

		var zombie = MonsterPrefab("Zombie", 100);
		// Instantiate copies the prefab's fields, so the copies start with 100 HP. Changes made to
		// one copy below leave the prefab and the other copies as they were.
		Object.Instantiate(zombie, new Vector3(0, 0, 20), Quaternion.identity);
		// Instantiate returns Object, so the cast is needed to reach the copy's components.
		var patrol = (GameObject)Object.Instantiate(zombie, new Vector3(-10, 0, 25), Quaternion.identity);
		patrol.GetComponent<Monster>().WaypointO = w1;
		var peaceful = ((GameObject)Object.Instantiate(zombie, new Vector3(8, 0, 10), Quaternion.identity)).GetComponent<Monster>();
		peaceful.Agressive = false;
		peaceful.TotallyPeaceful = true;
		// The spawner copies the zombie prefab on a 5-unit timer and renames the copies "Spawned
		// zombie".
		var spawner = Obj("Respavner", 0, 0, 60);
		Obj("Cube", 0, 0, 0, spawner);
		var resp = spawner.AddComponent<Respavner>();
		resp.Monster = zombie;
		resp.Timer = 5;
		resp.SetMonsterName = "Spawned zombie";
		// The alternative monster: by chance in Game_1, in Game_2 once quest 1 (missions done) reaches 3.
		if (name == "Game_1" || name == "Game_2") resp.AlternativeMonster = MonsterPrefab("Big zombie", 200);
		// Only Game_2 ties the switch to quest 1.
		if (name == "Game_2") { resp.StartRespAlternAfterQuest = true; resp.QuestID = 1; resp.TargetQuestState = 3; }

		var fuel = Obj("Fuel Can", -3, 0, 8);
		var can = fuel.AddComponent<SimpleItem>();
		// The fuel can refills fuel fully and plays sound 5, "Fuel".
		can.ManaFullRestore = true;
		can.PlaySoundID = 5;
		var coin = Obj("Alt Coin", 3, 0, 8);
		var alt = coin.AddComponent<SimpleItem>();
		alt.AddAltCoin = true;
		// IndexOf gives 0 for Game, so IDs run from 1 to 6, one per level.
		alt.UniqueItemID = 1 + System.Array.IndexOf(Levels, name);
		alt.PlaySoundID = 6;
		scene.AddComponent<PlaceItems>().Items = new[] { fuel, coin };

		// Tags choose how a hit is treated: Obst is a plain rock, Dest a crate with its own HP
		// through Destructble, and OpenDoor a door.
		Collider<Collider>(Obj("Rock", -6, 0, 5, null, "Obst"), 1);
		var crate = Obj("Crate", 6, 0, 5, null, "Dest");
		Collider<Collider>(crate, 1);
		crate.AddComponent<Destructble>();
		var door = Obj("Door", -10, 0, 35, null, "OpenDoor");
		Collider<Collider>(door, 1.5f);
		door.AddComponent<OpenDoor>();

		// The water sits 5 below the road.
		Obj("Water", 0, -5, 0).AddComponent<FallInWatter>();
		scene.AddComponent<SignsController>().SignObject = Engine.Prefab(Obj("Sign", 0, 0, 0));
		Obj("Tip Sign", 4, 0, 15).AddComponent<TipSign>();
		var sky = Obj("Sky", 0, 100, 0);
		Obj("Over Sky", 0, 0, 0, sky);
		sky.AddComponent<Sky>();
		// The warp exits are bare named objects for lookup by name.
		Obj("WarpExit1", 0, 0, -20);
		Obj("WarpExit2", 20, 0, 20);
		// Only Game_2 to Game_4 have a goal to drive to.
		if (name == "Game_2" || name == "Game_3" || name == "Game_4") Obj("Goal", 0, 0, 80).AddComponent<QuestFindPlace>();
	}

	static GameObject Player()
	{
		var player = Obj("Player", 0, 0, 0, null, "Player");
		var body = player.AddComponent<Rigidbody>();
		player.AddComponent<CarController>();
		player.AddComponent<CarControllerInput>();
		player.AddComponent<UMHar>();
		// Radius 1.5 covers the five ram sensors.
		Collider<CharacterController>(player, 1.5f);
		var ram = player.AddComponent<Ram>();
		ram.MachineRigid = body;
		// The sensors sit across the car's front at x = -1, -0.5, 0, 0.5 and 1, with z = 1.6.
		for (int i = 0; i < 5; i++) ram.RammingObjects[i] = Obj("Sensor " + i, -1 + 0.5f * i, 0, 1.6f, player);
		Obj("ItemTaker", 0, 0, 0, player);
		Models(player);
		var turret = Obj("Turret", 0, 0, 0, player);
		var gun = turret.AddComponent<GunRotate>();
		gun.ShootingButton = Tex("Fire");
		gun.LArrow = Tex("LeftArrow");
		gun.RArrow = Tex("RightArrow");
		gun.BulletT = Tex("Reload");
		// The inner call creates the weapon under the turret, and the outer call puts its muzzle
		// flash 2 ahead of it.
		Obj("FlashLingt_20", 0, 0, 2, Obj("20_cannon", 0, 0, 0, turret));
		Obj("FlashLingt", 0, 0, 2, Obj("MachineGun", 0, 0, 0, turret));
		return player;
	}

	static GameObject Waypoint(float x, float z)
	{
		var w = Obj("AdvansedWaypoint", x, 0, z, null, "AdvansedWaypoint");
		Obj("Cube", 0, 0, 0, w);
		w.AddComponent<AdvansedWaypoint>();
		return w;
	}

	/// <summary>A zombie kept out of the scene, placed and spawned by copies.</summary>
	static GameObject MonsterPrefab(string name, float hp)
	{
		// Tagged Monster like the placed copies, but kept out of the scene by Engine.Prefab.
		var zombie = Engine.Prefab(Obj(name, 0, 0, 0, null, "Monster"));
		zombie.AddComponent<Animator>();
		Collider<CharacterController>(zombie, 0.5f);
		zombie.AddComponent<AudioSource>().clip = Clip("Roar");
		var m = zombie.AddComponent<Monster>();
		m.MonsterHP = hp;
		m.Zombie = true;
		m.Agressive = true;
		m.ReturningToStartPlace = true;
		m.ExpForKill = 10;
		m.DamageSound[0] = Clip("Hit 1");
		m.DamageSound[1] = Clip("Hit 2");
		zombie.AddComponent<ItemDrop>().ChanseToDrop = 50;
		var head = Obj("Head", 0, 1.6f, 0, zombie);
		// Head points at the zombie root. Instantiate remaps that reference, so each copy's head
		// points at its own copy.
		head.AddComponent<ZombieHead>().Head = zombie;
		return zombie;
	}
}
