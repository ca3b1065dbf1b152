/*
 * Checks saving and loading of player progress, then warp exits and zombie heads in the same
 * scenes. The first test changes position, items, a quest, experience and a monster stat, saves,
 * wipes them from the menu scene, and expects LoadPlayer to reopen Game_1 and restore each one.
 * The second shows that with nothing saved both calls log a failure and leave the scene and the
 * player's values unchanged.
 */
using System;
using UnityEngine;
using Xunit;

public class SaveTests : GameTest
{
	[Fact]
	public void LoadingOpensTheSavedSceneAndRestoresThePlayer()
	{
		PlayerPrefs.SetInt("Quest_2", 2);
		Load("Game_1");
		// One frame at (-3,0,8) picks up the fuel can there, so after loading the can must still
		// be gone.
		Player.transform.position = new Vector3(-3, 0, 8);
		Engine.Frame();
		Player.transform.position = new Vector3(5, 0, -4);
		UMItems.GiveItem(4, 39);
		UMQuests.SetQuest(5, 3);
		UMHar.CurrentExp = 30;
		Monsters[2].SetStat(1);
		UMSaveLoad.SavePlayer();
		Engine.Frame();
		Assert.True(Shows("10/10"));
		Load("Men");
		// Items, quest and experience are cleared in memory, so the asserted values can only come
		// from the save.
		Array.Clear(UMItems.Item);
		UMQuests.SetQuest(5, 0);
		UMHar.CurrentExp = 0;
		UMSaveLoad.LoadPlayer();
		Engine.Frames(3);
		Assert.Equal("Game_1", Application.loadedLevelName);
		Assert.Equal(new Vector3(5, 0, -4), Player.transform.position);
		Assert.Equal(4, UMItems.Item[39]);
		Assert.Null(GameObject.Find("Fuel Can"));
		Assert.Equal(3, UMQuests.CheckQuest(5));
		Assert.Equal(30, UMHar.CurrentExp);
		Assert.Equal(1, Monsters[2].GetStat(1));
	}

	[Fact]
	public void WithNothingSavedSavingAndLoadingFailAndNoSceneLoads()
	{
		Load("Men");
		UMSaveLoad.SavePlayer();
		Assert.True(Logged("Saving failed"));
		Load("Game");
		UMHar.CurrentExp = 30;
		UMSaveLoad.LoadPlayer();
		Engine.Frame();
		Assert.True(Logged("Loading failed"));
		Assert.Equal("Game", Application.loadedLevelName);
		// After the failed load, HP, MP and max HP stay at 100, and experience keeps the 30 set
		// just before.
		Assert.Equal((100f, 100f, 100f, 30), (UMHar.PlayerHP, UMHar.PlayerMP, UMHar.PlayerMaxHP, UMHar.CurrentExp));
	}

	[Fact]
	public void AWarpExitFoundByNamePlacesThePlayer()
	{
		Load("Game");
		WarpExitController.PlacePlayer(2);
		Assert.Equal(new Vector3(20, 0, 20), Player.transform.position);
	}

	[Fact]
	public void AHeadshotDoublesTheDamageAndTheHeadHidesOnDeath()
	{
		Load("Game");
		var m = Monsters[2];
		var head = m.transform.GetChild(0).GetComponent<ZombieHead>();
		// A 30-point head hit takes 60 from the monster's 100 HP, leaving 40. The next 20 becomes
		// 40 and kills it, which hides the head.
		head.TakeDamage(30);
		Engine.Frame();
		Assert.Equal(40, m.MonsterHP);
		Assert.True(head.gameObject.activeSelf);
		head.TakeDamage(20);
		Engine.Frame();
		Assert.False(head.gameObject.activeSelf);
	}
}
