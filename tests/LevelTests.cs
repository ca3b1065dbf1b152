/*
 * xUnit tests that load the example levels through GameTest and drive them with held keys, pointer
 * presses and direct calls. They check HP, fuel, menu states, coins, quest progress, shooting and
 * ramming. Prefs are always set before Load so the level's scripts read them as they start. The
 * helpers hold a key for a number of frames, tap the fire button for one frame, and push the car
 * into an object at a chosen speed.
 */
using UnityEngine;
using Xunit;

public class LevelTests : GameTest
{
	/// <summary>
	/// A screen point on the gun's fire button. The tests also watch the "Fire" picture to tell
	/// when the magazine is empty.
	/// </summary>
	static readonly Vector2 FireButton = new Vector2(1200, 400);

	static void Press(string key, int frames)
	{
		// The key is released after the frames, so later frames see it up.
		Input.Held.Add(key);
		Engine.Frames(frames);
		Input.Held.Remove(key);
	}

	static void Fire()
	{
		// One frame pressed and one released, so the gun sees a full press for a single shot.
		Engine.Pointer = FireButton;
		Engine.Frame();
		Engine.Pointer = null;
		Engine.Frame();
	}

	static Rigidbody Body => Player.GetComponent<Rigidbody>();

	// Drives into the thing placed offset left of the leftmost ram sensor (a small negative offset reaches the
	// next sensor too), puts it back, stops the car and returns the ram damage 10 x mph x factor at the speed
	// the car had.
	static int RamInto(GameObject thing, float offset, float speed, float factor = 1)
	{
		var home = thing.transform.position;
		// The object goes 2.2 ahead of the car and left of the leftmost sensor at x = -1. With
		// offset 0.9 that is x = -1.9. At 4 m/s the damage is (int)(10 x 4 x 2.2369363) = 89, and
		// with factor 2 it is 178.
		thing.transform.position = Player.transform.position + new Vector3(-1 - offset, 0, 2.2f);
		Body.velocity = new Vector3(0, 0, speed);
		Engine.Frame();
		// The speed is read after the frame, so any slowing from the hit is already counted.
		int damage = (int)(10 * (Body.velocity.magnitude * 2.2369363f) * factor);
		thing.transform.position = home;
		Body.velocity = Vector3.zero;
		return damage;
	}

	/// <summary>
	/// Fuel level 2 gives 100 + 2 x 20 = 140. Quest_2 value 2 selects the machine gun, and value 1
	/// selects the cannon.
	/// </summary>
	[Fact]
	public void LevelSetsUpTheCarByUpgradesAndWeapon()
	{
		PlayerPrefs.SetInt("Item_3", 2);
		PlayerPrefs.SetInt("Item_8", 1);
		PlayerPrefs.SetInt("Quest_2", 2);
		Load("Game");
		Assert.Equal(140f, UMHar.PlayerMP);
		Assert.NotNull(GameObject.Find("FuelTank 1"));
		Assert.NotNull(GameObject.Find("Spikes"));
		Assert.NotNull(GameObject.Find("MachineGun"));
		Assert.Null(GameObject.Find("20_cannon"));
		Assert.True(Shows("Fire"));
	}

	[Fact]
	public void BareCarHasNoExtrasAndNoFireButton()
	{
		Load("Game");
		Assert.Null(GameObject.Find("FuelTank 1"));
		Assert.Null(GameObject.Find("Spikes"));
		Assert.Null(GameObject.Find("MachineGun"));
		Assert.Null(GameObject.Find("20_cannon"));
		Assert.False(Shows("Fire") || Shows("LeftArrow"));
	}

	/// <summary>
	/// The rows follow HP = 100 + 50 x level and fuel = 100 + 20 x level. Only the car model Car_
	/// plus (HP level + 1) is shown.
	/// </summary>
	[Theory]
	[InlineData(0, 0, 100, 100)]
	[InlineData(1, 1, 150, 120)]
	[InlineData(0, 3, 100, 160)]
	[InlineData(1, 4, 150, 180)]
	[InlineData(2, 5, 200, 200)]
	public void HpFuelAndCarFollowTheirUpgradeInMenuAndLevel(int hpLevel, int fuelLevel, int hp, int fuel)
	{
		PlayerPrefs.SetInt("Item_2", hpLevel);
		PlayerPrefs.SetInt("Item_3", fuelLevel);
		Load("Men");
		Click("Garage");
		Engine.Frame();
		Assert.True(Shows($"HP {hp}/{hp}") && Shows($"Fuel {fuel}/{fuel}"));
		Load("Game");
		Assert.Equal((hp, hp, fuel, fuel), ((int)UMHar.PlayerMaxHP, (int)UMHar.PlayerHP, (int)UMHar.PlayerMaxMP, (int)UMHar.PlayerMP));
		for (int car = 1; car <= 3; car++) Assert.Equal(car == hpLevel + 1, GameObject.Find("Car_" + car) != null);
	}

	[Fact]
	public void EscapePausesResumeContinuesAndMenuLeaves()
	{
		Load("Game");
		// A single frame of escape pauses: time stops and the menu state becomes 1000.
		Press("escape", 1);
		Assert.Equal((0f, 1000), (Time.timeScale, Stat.MenState));
		Click("Resume");
		Engine.Frame();
		Assert.Equal((1f, 0), (Time.timeScale, Stat.MenState));
		Engine.Frames(20);
		Press("escape", 1);
		Click("Main menu");
		Engine.Frame();
		Assert.Equal(("Men", 1f), (Application.loadedLevelName, Time.timeScale));
	}

	[Fact]
	public void HeldEscapeTogglesOnlyEvery20Frames()
	{
		Load("Game");
		// Escape held for 20 frames pauses only once, and the next press resumes, so the toggle
		// repeats at most every 20 frames.
		Press("escape", 20);
		Assert.Equal((0f, 1000), (Time.timeScale, Stat.MenState));
		Press("escape", 1);
		Assert.Equal((1f, 0), (Time.timeScale, Stat.MenState));
	}

	[Fact]
	public void RunningOutOfFuelOrHpEndsTheGame()
	{
		Load("Game");
		UMHar.PlayerMP = 1;
		// Fuel at 1 runs out within two frames of driving, and out of fuel does not show the smoke
		// of a wreck.
		Press("w", 2);
		Assert.Equal(3001, Stat.MenState);
		Assert.Null(GameObject.Find("Smoke"));
		Player.SendMessage("TakeDamage", 100f);
		Engine.Frame();
		Assert.Equal(3002, Stat.MenState);
		Assert.NotNull(GameObject.Find("Smoke"));
	}

	[Fact]
	public void AWonLevelIsNotLostAfterwards()
	{
		Load("Game_2");
		Player.transform.position = GameObject.Find("Goal").transform.position;
		Engine.Frames(2);
		Assert.Equal(3003, Stat.MenState);
		// Once state 3003 is reached, zero fuel and HP no longer switch to a lost state.
		UMHar.PlayerMP = 0;
		UMHar.PlayerHP = 0;
		Engine.Frame();
		Assert.Equal(3003, Stat.MenState);
		Assert.Null(GameObject.Find("Smoke"));
	}

	[Fact]
	public void AKilledMonsterPaysItsRewardOnce()
	{
		Load("Game");
		Monsters[0].TakeDamage(100);
		Engine.Frames(5);
		Assert.Equal((3, 3), (CoinsHandler.CoinsTotal, PlayerPrefs.GetInt("CoinsTotal")));
	}

	/// <summary>
	/// The rewards match 3 + 2.5 x level rounded down: level 3 gives 10.5, so 10. Level 0 gives the
	/// 3 checked above.
	/// </summary>
	[Theory]
	[InlineData(1, 5)]
	[InlineData(2, 8)]
	[InlineData(3, 10)]
	[InlineData(4, 13)]
	[InlineData(5, 15)]
	public void EachKillPaysTheRewardOfItem5(int level, int reward)
	{
		PlayerPrefs.SetInt("Item_5", level);
		Load("Game");
		Monsters[0].TakeDamage(100);
		Monsters[1].TakeDamage(100);
		Engine.Frames(5);
		Assert.Equal(2 * reward, CoinsHandler.CoinsTotal);
	}

	[Fact]
	public void KillQuestWinsTheLevelAndContinueSavesProgress()
	{
		Load("Game");
		// Three kills meet Game's MonstersToKill of 3.
		foreach (var m in Monsters) m.TakeDamage(100);
		Engine.Frames(3);
		Assert.Equal(3003, Stat.MenState);
		Click("Mission done");
		Engine.Frame();
		Assert.Equal(("Men", 1), (Application.loadedLevelName, PlayerPrefs.GetInt("Quest_1")));
	}

	[Fact]
	public void ReachingTheGoalRaisesProgressButNeverLowersIt()
	{
		// Game_4's goal raises quest 1 from 4 to 5. Game_2's goal then leaves it at 5.
		PlayerPrefs.SetInt("Quest_1", 4);
		foreach (var level in new[] { "Game_4", "Game_2" })
		{
			Load(level);
			Player.transform.position = GameObject.Find("Goal").transform.position;
			Engine.Frames(2);
			Click("Mission done");
			Engine.Frame();
			Assert.Equal(("Men", 5), (Application.loadedLevelName, PlayerPrefs.GetInt("Quest_1")));
		}
	}

	[Fact]
	public void KeysDriveAndTurnTheCarAndBurnFuel()
	{
		Load("Game");
		Input.Held.Add("w");
		Engine.Frames(90);
		Assert.True(Player.transform.position.z > 3);
		// 90 frames of driving burn 2 of the 100 fuel.
		Assert.Equal(98f, UMHar.PlayerMP);
		Press("a", 30);
		Assert.True(Player.transform.position.x < -0.5f);
		Input.Held.Clear();
		// Reloading the level puts the car back at the start before the reversing check.
		Load("Game");
		Press("s", 30);
		Assert.True(Player.transform.position.z < -0.1f);
	}

	[Fact]
	public void NoControlWithoutHpOrFuel()
	{
		Load("Game");
		UMHar.PlayerHP = 0;
		Press("w", 30);
		Assert.Equal(0f, Player.transform.position.z);
		Load("Game");
		UMHar.PlayerMP = 0;
		Press("w", 30);
		Assert.Equal(0f, Player.transform.position.z);
	}

	[Fact]
	public void FireButtonShootsTheMonsterInLine()
	{
		PlayerPrefs.SetInt("Quest_2", 2);
		Load("Game");
		Fire();
		// A machine gun hit takes 20 HP, and its level-0 magazine of 10 shows 9/10 after one shot.
		Assert.Equal(80f, Monsters[0].MonsterHP);
		Assert.NotNull(GameObject.Find("FlashLingt"));
		Assert.NotNull(GameObject.Find("Blood(Clone)"));
		Assert.True(Shows("9/10") && Logged("playing Shot"));
	}

	[Fact]
	public void CannonHoldsThreeShellsAMagazineLevelAndHitsFor100()
	{
		PlayerPrefs.SetInt("Quest_2", 1);
		PlayerPrefs.SetInt("Item_6", 1);
		Load("Game");
		Fire();
		// A cannon shell takes the full 100. Magazine level 1 gives 3 x 2 = 6 shells, so 5/6
		// remain.
		Assert.Equal(0f, Monsters[0].MonsterHP);
		Assert.NotNull(GameObject.Find("FlashLingt_20"));
		Assert.True(Shows("5/6"));
	}

	[Fact]
	public void GunTurnsNoFurtherThan30DegreesEitherWay()
	{
		PlayerPrefs.SetInt("Quest_2", 2);
		Load("Game");
		var turret = GameObject.Find("Turret").transform;
		// Holding the right arrow for 200 frames stops at 30 degrees. Holding q for 400 frames
		// stops at -30, which the euler angles show as 330.
		Engine.Pointer = new Vector2(1216, 568);
		Engine.Frames(200);
		Engine.Pointer = null;
		Assert.InRange(turret.localEulerAngles.y, 29.9f, 30.5f);
		Press("q", 400);
		Assert.InRange(turret.localEulerAngles.y, 329.5f, 330.1f);
	}

	[Fact]
	public void EmptyMagazineRefillsByOneAmmoBoxWhileThereIsOne()
	{
		PlayerPrefs.SetInt("Quest_2", 2);
		PlayerPrefs.SetInt("Item_6", 1);
		PlayerPrefs.SetInt("Item_9", 1);
		Load("Game");
		for (int box = 1; box >= 0; box--)
		{
			Assert.True(Shows("20/20"));
			Engine.Pointer = FireButton;
			// Fire is held until the button disappears, capped at 1000 frames. The extra frame
			// lets a reload happen: the first pass uses the one ammo box, and the second finds
			// none.
			for (int i = 0; i < 1000 && Shows("Fire"); i++) Engine.Frame();
			Engine.Frame();
			Assert.Equal(box == 1, Shows("20/20"));
			Assert.Equal(0, CoinsHandler.Item[9]);
		}
		Assert.False(Shows("Fire") || Shows("Reload"));
	}

	[Theory]
	[InlineData(0, 1f, 0.1f)]
	[InlineData(1, 1.2f, 0.1f)]
	[InlineData(5, 2f, 0.1f)]
	[InlineData(0, 1f, -0.25f)]
	public void RammingAMonsterDeals10AMphTimesTheSpikes(int spikes, float factor, float offset)
	{
		PlayerPrefs.SetInt("Item_8", spikes);
		Load("Game");
		var zombie = Monsters[0];
		// With offset -0.25 the zombie sits at x = -0.75, between two sensors, yet the damage is
		// still counted once.
		int damage = RamInto(zombie.gameObject, offset, 4, factor);
		Assert.Equal(100 - damage, zombie.MonsterHP);
		Assert.True(Shows("Damage " + damage));
	}

	[Fact]
	public void RocksAndCratesCostHpAbove5MphWithA50FrameImmunity()
	{
		Load("Game");
		var rock = GameObject.Find("Rock");
		var crate = GameObject.Find("Crate");
		// 2 m/s is about 4.5 mph, below 5, so the rock costs nothing. The crate at about 8.9 mph
		// costs 15 HP and takes the ram damage itself.
		RamInto(rock, 0.9f, 2);
		Assert.Equal(100f, UMHar.PlayerHP);
		int damage = RamInto(crate, 0.9f, 4);
		Assert.Equal(85f, UMHar.PlayerHP);
		Assert.Equal(100 - damage, crate.GetComponent<Destructble>().HP);
		for (int i = 0; i < 2; i++)
		{
			// Each blocked contact comes 49 frames after the one before. The second is 98 frames
			// after the crate but still blocked, so the immunity counts from the latest contact.
			// The last contact, 50 frames on, costs 5 HP.
			Engine.Frames(48);
			RamInto(rock, 0.9f, 4);
			Assert.Equal(85f, UMHar.PlayerHP);
		}
		Engine.Frames(49);
		RamInto(rock, 0.9f, 4);
		Assert.Equal(80f, UMHar.PlayerHP);
	}
}
