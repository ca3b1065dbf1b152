/*
 * Exercises the world scenes frame by frame: monster chasing, attacking, patrolling, returning and
 * dying, plus spawning, drops, pickups, cameras, water, signs and sounds. Most tests place the
 * player, step frames with Engine.Frames or RunUntil, and assert on UMHar, positions or scene
 * object counts. Frame counts stand in for time, so the bounds chosen in each test set how fast
 * behaviour must happen.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class WorldTests : GameTest
{
	static void RunUntil(Func<bool> done, int frames = 3000)
	{
		// The condition is checked before every frame, and the loop stops once it holds or the
		// frame budget is used up. Nothing fails on timeout, so callers assert the condition again
		// afterwards.
		for (int i = 0; i < frames && !done(); i++) Engine.Frame();
	}

	static float Dist(Component c, float x, float z) => Vector3.Distance(c.transform.position, new Vector3(x, 0, z));
	static Respavner Spawner => GameObject.Find("Respavner").GetComponent<Respavner>();
	/// <summary>
	/// Counts scene objects whose name matches exactly, so spawned clones are told apart by their
	/// full names.
	/// </summary>
	static int Count(string name) => Engine.SceneObjects.Count(g => g.name == name);

	[Fact]
	public void AMonsterChasesAttacksAndDies()
	{
		Load("Game");
		var zombie = Monsters[0];
		Player.transform.position = new Vector3(0, 0, 12);
		// The first hit takes 20 HP. For the 90 frames that follow no second hit lands, and the
		// next one brings HP to 60.
		RunUntil(() => UMHar.PlayerHP < 100);
		Assert.Equal(80, UMHar.PlayerHP);
		Assert.True(Logged("playing Roar"));
		Engine.Frames(90);
		Assert.Equal(80, UMHar.PlayerHP);
		RunUntil(() => UMHar.PlayerHP < 80);
		Assert.Equal(60, UMHar.PlayerHP);
		int exp = UMHar.CurrentExp;
		zombie.TakeDamage(100);
		Engine.Frames(3);
		// Killing the zombie with 100 damage grants 10 experience and turns off its
		// CharacterController.
		Assert.Equal(exp + 10, UMHar.CurrentExp);
		Assert.False(zombie.GetComponent<CharacterController>().enabled);
	}

	[Fact]
	public void AMonsterWithoutAnAnimatorChasesWithoutErrors()
	{
		Engine.LoadScene("Game");
		// Builds a monster from only a CharacterController and a Monster, with no Animator.
		// Starting at z 8, it must come within 5 of the origin in 600 frames.
		var go = new GameObject("Bare zombie") { tag = "Monster" };
		go.transform.position = new Vector3(0, 0, 8);
		go.AddComponent<CharacterController>();
		var m = go.AddComponent<Monster>();
		m.Zombie = m.Agressive = true;
		Engine.Frames(600);
		Assert.True(Dist(m, 0, 0) < 5);
	}

	[Fact]
	public void ImmortalKeepsOneHpAndOnlyATotallyPeacefulMonsterStaysCalmWhenHit()
	{
		Engine.LoadScene("Game");
		var m = Monsters;
		m[0].Immortal = true;
		m[1].Agressive = false;
		Engine.Frames(2);
		m[0].TakeDamage(30);
		Assert.Equal(70, m[0].MonsterHP);
		m[0].TakeDamage(100);
		// After 30 damage the immortal monster has 70 HP. The 100 that follows stops at 1 instead
		// of going below it.
		Assert.Equal(1, m[0].MonsterHP);
		m[1].TakeDamage(10);
		m[2].TakeDamage(10);
		// A monster merely set non-aggressive turns aggressive when hit, while m[2], set up as
		// peaceful in the scene, stays calm.
		Assert.True(m[1].Agressive);
		Assert.False(m[2].Agressive);
	}

	[Fact]
	public void APeacefulMonsterLooksAtThePlayerWithoutAttacking()
	{
		Load("Game");
		var m = Monsters[2];
		// The player stands on the +x side of m[2], so after 300 frames its forward must point
		// within 1 degree of world right, and no damage is dealt.
		Player.transform.position = new Vector3(11, 0, 10);
		Engine.Frames(300);
		Assert.Equal(100, UMHar.PlayerHP);
		Assert.True(Vector3.Angle(m.transform.TransformDirection(Vector3.forward), Vector3.right) < 1);
	}

	[Fact]
	public void WithAViewConeOnlyAPlayerInFrontRaisesTheAlarm()
	{
		Engine.LoadScene("Game");
		var m = Monsters[0];
		m.UsingFieldOfView = true;
		m.transform.position = new Vector3(-40, 0, 0);
		Engine.Frames(400);
		// Facing +z, the monster has the player 7 units behind it for 600 frames with no hit, then
		// 7 units in front, where it must hit within 900 frames.
		m.transform.rotation = Quaternion.identity;
		var p = m.transform.position;
		Player.transform.position = p - new Vector3(0, 0, 7);
		Engine.Frames(600);
		Assert.Equal(100, UMHar.PlayerHP);
		Player.transform.position = p + new Vector3(0, 0, 7);
		RunUntil(() => UMHar.PlayerHP < 100, 900);
		Assert.Equal(80, UMHar.PlayerHP);
	}

	[Fact]
	public void AMonsterOpensADoorInItsWay()
	{
		Engine.LoadScene("Game");
		var door = GameObject.Find("Door");
		door.transform.position = new Vector3(0, 0, 22.5f);
		Engine.Frames(30);
		// The door's collider being turned off is how the test sees it opened within 30 frames.
		Assert.False(door.GetComponent<Collider>().enabled);
	}

	[Fact]
	public void TwoPointPatrolWaitsTwoSecondsAtTheFarPointAndWalksBack()
	{
		Engine.LoadScene("Game");
		var m = Monsters[0];
		m.WaypointPatrol = true;
		m.WaypointO = new GameObject("Post");
		m.WaypointO.transform.position = new Vector3(0, 0, 27);
		RunUntil(() => Dist(m, 0, 27) <= 2);
		var p = m.transform.position;
		// Once within 2 units of the post, the monster must stay still for 115 frames and have
		// moved by frame 125, bracketing the wait. It then walks back toward its start near
		// (0,0,20).
		Engine.Frames(115);
		Assert.Equal(p, m.transform.position);
		Engine.Frames(10);
		Assert.NotEqual(p, m.transform.position);
		RunUntil(() => Dist(m, 0, 20) <= 2, 300);
		Assert.True(Dist(m, 0, 20) <= 2);
	}

	[Fact]
	public void AMonsterThatLostThePlayerReturnsToItsStartPlace()
	{
		Load("Game");
		var m = Monsters[0];
		Player.transform.position = new Vector3(0, 0, 12);
		// The chase is started first, until the monster passes below z 17. The player is then
		// moved far away, so the monster loses the player and heads back.
		RunUntil(() => m.transform.position.z < 17);
		Player.transform.position = new Vector3(0, 0, -30);
		RunUntil(() => Dist(m, 0, 20) < 2);
		Assert.True(Dist(m, 0, 20) < 2);
	}

	[Fact]
	public void WaypointsLinkTheirNeighboursAndSendAPatrolOn()
	{
		Load("Game");
		var ways = GameObject.FindGameObjectsWithTag("AdvansedWaypoint");
		foreach (var w in ways)
		{
			var a = w.GetComponent<AdvansedWaypoint>();
			// With three waypoints, each must link to the other two, and its first child must be
			// hidden.
			Assert.Equal(ways.Where(o => o != w).ToHashSet(), new[] { a.WaypointToMove_1, a.WaypointToMove_2 }.ToHashSet());
			Assert.False(w.transform.GetChild(0).gameObject.activeSelf);
		}
		var m = Monsters[1];
		RunUntil(() => Dist(m, 10, 30) < 1 || Dist(m, 0, 40) < 1);
		Assert.True(Dist(m, 10, 30) < 1 || Dist(m, 0, 40) < 1);
		// Two waypoints link each other.
		Engine.LoadScene("Game");
		// Destroying one waypoint after a fresh load leaves two, which must link to each other.
		UnityEngine.Object.Destroy(GameObject.FindGameObjectsWithTag("AdvansedWaypoint")[2]);
		Engine.Frames(2);
		ways = GameObject.FindGameObjectsWithTag("AdvansedWaypoint");
		Assert.Equal(ways[1], ways[0].GetComponent<AdvansedWaypoint>().WaypointToMove_1);
	}

	[Fact]
	public void TheSpawnerSpawnsANamedMonsterWhenItsTimerIsOut()
	{
		Load("Game");
		// No monster spawns in the first 280 frames. By frame 310, one named "Spawned zombie"
		// stands within 3 units of (0,0,60), and the budget reads 4.
		Engine.Frames(280);
		Assert.Equal(0, Count("Spawned zombie"));
		Engine.Frames(30);
		var z = GameObject.Find("Spawned zombie");
		Assert.NotNull(z.GetComponent<Monster>());
		Assert.True(Vector3.Distance(z.transform.position, new Vector3(0, 0, 60)) < 3);
		Assert.Equal(4, BasicResMod.MaxMonsters);
	}

	[Fact]
	public void TheSpawnerWaitsForThePlayerToLeaveAndKeepsToTheBudget()
	{
		Engine.LoadScene("Game");
		// A budget of 2 and a zeroed timer would spawn at once, but with the player at z 52, near
		// the spawn point, nothing spawns until the player moves away. Then exactly 2 spawn.
		GameObject.Find("Scene").GetComponent<BasicResMod>().MaxMonstersOnThisMap = 2;
		Spawner.Timer = 0;
		Player.transform.position = new Vector3(0, 0, 52);
		Engine.Frames(60);
		Assert.Equal(0, Count("Spawned zombie"));
		Player.transform.position = Vector3.zero;
		Engine.Frames(60);
		Assert.Equal(2, Count("Spawned zombie"));
	}

	[Theory]
	[InlineData("Game_2", 2, false)]
	[InlineData("Game_2", 3, true)]
	[InlineData("Game_1", 0, true)]
	public void TheAlternativeMonsterSpawnsByChanceOrOnlyFromItsQuestState(string scene, int state, bool alternative)
	{
		PlayerPrefs.SetInt("Quest_1", state);
		Engine.LoadScene(scene);
		var r = Spawner;
		r.Timer = 0;
		// With the name cleared, spawns keep their prefab clone names, so the 8 spawned monsters
		// are counted by "(Clone)" names. The theory rows expect big zombies in Game_2 only from
		// quest state 3, and in Game_1 at state 0.
		r.SetMonsterName = "";
		Engine.Frames(10);
		Assert.Equal(8, Count("Zombie(Clone)") + Count("Big zombie(Clone)"));
		Assert.Equal(alternative, Count("Big zombie(Clone)") > 0);
	}

	[Fact]
	public void ADeadMonsterDropsAnItemThatThePlayerPicksUp()
	{
		Engine.LoadScene("Game");
		var m = Monsters[2];
		// A chance of 99 makes the drop appear at (8,1,10). Touching it gives one of item 39 and
		// hides the drop.
		m.GetComponent<ItemDrop>().ChanseToDrop = 99;
		Engine.Frames(2);
		m.TakeDamage(100);
		Engine.Frames(12);
		var drop = GameObject.Find("Drop (bullets)(Clone)");
		Assert.Equal(new Vector3(8, 1, 10), drop.transform.position);
		Player.transform.position = m.transform.position;
		Engine.Frame();
		Assert.Equal(1, UMItems.Item[39]);
		Assert.False(drop.activeSelf);
	}

	[Fact]
	public void NothingDropsWithChanceZero()
	{
		Engine.LoadScene("Game");
		var m = Monsters[2];
		m.GetComponent<ItemDrop>().ChanseToDrop = 0;
		Engine.Frames(2);
		m.TakeDamage(100);
		Engine.Frames(30);
		Assert.Null(GameObject.Find("Drop (bullets)(Clone)"));
	}

	[Fact]
	public void PickupsRefillFuelAndGiveAUniqueAltCoinOnlyOnce()
	{
		Load("Game");
		UMHar.PlayerMP = 40;
		Player.transform.position = new Vector3(-3, 0, 8);
		Engine.Frames(2);
		// The can at (-3,0,8) refills MP from 40 to 100, and the coin at (3,0,8) gives one alter
		// coin.
		Assert.Equal(100, UMHar.PlayerMP);
		Assert.True(Logged("playing Fuel"));
		Player.transform.position = new Vector3(3, 0, 8);
		Engine.Frames(2);
		Assert.Equal(1, CoinsHandler.AlterCoinsTotal);
		Assert.True(Logged("playing Coin"));
		Load("Game_1");
		// After leaving and coming back, the fuel can is there again, but the collected alt coin
		// stays gone.
		Assert.NotNull(GameObject.Find("Alt Coin"));
		Load("Game");
		Assert.NotNull(GameObject.Find("Fuel Can"));
		Assert.Null(GameObject.Find("Alt Coin"));
	}

	[Fact]
	public void TheNearestCameraIsOnAndAimsAboveThePlayerAndTheViewButtonToggles()
	{
		Load("Game", 12);
		var cams = GameObject.Find("Scene").GetComponent<CamControl>();
		Assert.True(cams.Cam1.enabled && !cams.Cam2.enabled);
		Player.transform.position = new Vector3(10, 0, 40);
		Engine.Frame();
		// At (10,0,40) the second camera becomes the only one enabled, aiming along (0,-3,-5),
		// that is downward and toward -z.
		Assert.True(cams.Cam2.enabled && !cams.Cam1.enabled);
		var aim = cams.Cam2.transform.TransformDirection(Vector3.forward);
		Assert.True(Vector3.Angle(aim, new Vector3(0, -3, -5)) < 0.1f);
		var button = new Vector2(SideCam.CamChangeRect.x + 1, SideCam.CamChangeRect.y + 1);
		Engine.Click = button;
		Engine.Frame();
		// A click inside CamChangeRect switches to the view from behind and parents the main
		// camera to the player. A second click after 10 frames switches back.
		Assert.True(SideCam.FromBehind);
		Assert.Equal(Player.transform, GameObject.Find("Main Camera").transform.parent);
		Engine.Frames(10);
		Engine.Click = button;
		Engine.Frame();
		Assert.False(SideCam.FromBehind);
	}

	[Fact]
	public void APlayerInTheWaterIsHiddenAndWreckedWhenHpRunsOut()
	{
		Load("Game");
		var player = Player;
		player.transform.position = new Vector3(0, -6, 0);
		// At y -6 the player is in the water. Within 200 frames HP reaches 0, MenState becomes
		// 3002 and the player object is deactivated.
		RunUntil(() => Stat.MenState == 3002, 200);
		Assert.False(player.activeSelf);
		Assert.Equal(0, UMHar.PlayerHP);
		Assert.Equal(3002, Stat.MenState);
	}

	[Fact]
	public void ASignShowsAboveThePointForTenFramesAndTheDecorTurns()
	{
		Load("Game");
		var tip = GameObject.Find("Tip Sign").transform;
		var sky = GameObject.Find("Over Sky").transform;
		float tip0 = tip.localEulerAngles.y, sky0 = sky.localEulerAngles.z;
		SignsController.ShowSign(new Vector3(1, 0, 2));
		var sign = SignsController.SignObjectS;
		// The sign appears 2 units above the point, stays active for 10 frames and is off on the
		// eleventh.
		Assert.Equal(new Vector3(1, 2, 2), sign.transform.position);
		Engine.Frames(10);
		Assert.True(sign.activeSelf);
		Engine.Frame();
		Assert.False(sign.activeSelf);
		// Over those 11 frames the tip sign turned 5.5 degrees and the sky 0.11, which is 0.5 and
		// 0.01 per frame.
		Assert.Equal(5.5f, tip.localEulerAngles.y - tip0, 2);
		Assert.Equal(0.11f, sky.localEulerAngles.z - sky0, 3);
	}

	[Fact]
	public void ARequestedSoundPlaysOnceAndTheMenuMusicLoops()
	{
		Engine.LoadScene("Men");
		var sounds = GameObject.Find("Scene").GetComponent<UMSounds>();
		Array.Resize(ref sounds.GameSounds, 3); // an inspector array shorter than ten
		Engine.Frames(2);
		Assert.True(Logged("playing Menu Music (loop)"));
		// Requests sound 2, which logs "playing Buy". Assert.Single checks it played only once
		// across 3 frames.
		Connector.PlaySound = 2;
		Engine.Frames(3);
		Assert.Single(Debug.Lines, l => l.EndsWith("playing Buy"));
	}
}
