/*
 * Drives the menu scene through clicks and frame steps, then checks what it draws and what it
 * saves. Each test seeds PlayerPrefs before Load, so the scene starts from that progress. It then
 * moves between screens with Open or Click and asserts on drawn labels, PlayerPrefs, CoinsHandler
 * or Stat. Buy locates a row's buy button by its position below that row's icon, because every row
 * draws a button with the same "BuyButton" text.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	/// <summary>
	/// Returns the rect of the first draw whose text matches exactly; First throws when nothing
	/// with that text was drawn, so a missing label fails the test at this point.
	/// </summary>
	static Rect Drawn(string text) => Engine.Draws.First(d => d.Text == text).Rect;

	static void Buy(string row)
	{
		// The button must lie strictly below the icon's y and less than 50 below it: with the icon
		// at 200, a button at 230 matches, but one at 200 or 250 does not.
		float y = Drawn(row + " icon").y;
		ClickAt(Engine.Draws.First(d => d.Text == "BuyButton" && d.Rect.y > y && d.Rect.y < y + 50).Rect);
	}

	static void Open(string button)
	{
		Click(button);
		// One frame is stepped after the click, so the assertions that follow read the draws of
		// the screen the button opened.
		Engine.Frame();
	}

	[Fact]
	public void MissionMenuShowsTheMissionsThatProgressHasOpened()
	{
		// With Quest_1 at 2 the story list reaches Mission 3, while later missions, the bonus
		// mission and the continuation line stay hidden.
		PlayerPrefs.SetInt("Quest_1", 2);
		Load("Men");
		Open("Story");
		Assert.True(Shows("Mission 3"));
		Assert.False(Shows("Mission 4"));
		Assert.False(Shows("Bonus mission"));
		Assert.False(Shows("To be continued"));
	}

	[Fact]
	public void ToBeContinuedBonusAndEndlessShowOnlyWhenEarned()
	{
		// Quest_1 at 5 unlocks every story mission and the continuation line. Nine alter coins is
		// one short of the 10 that later bring up Endless.
		PlayerPrefs.SetInt("Quest_1", 5);
		PlayerPrefs.SetInt("AlterCoinsTotal", 9);
		Load("Men");
		Open("Story");
		Assert.True(Shows("Mission 5") && Shows("To be continued"));
		Assert.False(Shows("Endless"));
		Open("Back");
		Open("Bonus");
		Assert.True(Shows("Bonus mission"));
		Assert.False(Shows("Mission 1"));
		PlayerPrefs.SetInt("AlterCoinsTotal", 10);
		// The menu is loaded again after the count is raised, so the story screen is built from 10
		// coins.
		Load("Men");
		Open("Story");
		Assert.True(Shows("Endless"));
	}

	[Fact]
	public void EachMissionButtonLoadsItsLevelAndQuitIsRecorded()
	{
		PlayerPrefs.SetInt("Quest_1", 5);
		// Indices 0 to 4 are the five story missions and 5 is the bonus mission, each expected to
		// load the entry of Scenes.Levels at the same index.
		for (int i = 0; i < 6; i++)
		{
			Load("Men");
			Open(i < 5 ? "Story" : "Bonus");
			Open(i < 5 ? "Mission " + (i + 1) : "Bonus mission");
			Assert.Equal(Scenes.Levels[i], Application.loadedLevelName);
		}
		Load("Men");
		Open("Quit");
		Assert.True(Application.QuitRequested);
	}

	[Fact]
	public void ChoosingAWeaponEquipsShowsAndSavesIt()
	{
		PlayerPrefs.SetInt("Item_1", 1);
		PlayerPrefs.SetInt("Item_4", 1);
		Load("Men");
		Open("Garage");
		Click("Use machine gun");
		Engine.Frames(32);
		// Equipping the machine gun stores 2 in Quest_2 and sets MenState to 2. Equipping the
		// cannon below stores 1, while MenState stays 2.
		Assert.Equal((2, 2), (PlayerPrefs.GetInt("Quest_2"), Stat.MenState));
		Assert.NotNull(GameObject.Find("MachineGun"));
		Assert.Null(GameObject.Find("20_cannon"));
		Assert.False(Shows("Use machine gun"));
		Click("Use cannon");
		Engine.Frames(32);
		Assert.Equal((1, 2), (PlayerPrefs.GetInt("Quest_2"), Stat.MenState));
		Assert.NotNull(GameObject.Find("20_cannon"));
		Assert.Null(GameObject.Find("MachineGun"));
		Assert.False(Shows("Use cannon"));
		Assert.True(Shows("Use machine gun"));
	}

	[Fact]
	public void WeaponButtonsNeedTheWeaponOwnedAndNotEquipped()
	{
		PlayerPrefs.SetInt("Item_4", 1);
		Load("Men");
		Open("Garage");
		// Owning only item 4 offers the machine gun but not the cannon. With only item 1 owned and
		// already equipped through Quest_2, no Use label is drawn at all.
		Assert.False(Shows("Use cannon"));
		Assert.True(Shows("Use machine gun"));
		PlayerPrefs.SetInt("Item_4", 0);
		PlayerPrefs.SetInt("Item_1", 1);
		PlayerPrefs.SetInt("Quest_2", 1);
		Load("Men");
		Open("Garage");
		Assert.False(Shows("Use"));
	}

	[Fact]
	public void SimpleUpgradeBuysAndRaisesItsPriceByLevel()
	{
		PlayerPrefs.SetInt("CoinsTotal", 1000);
		Load("Men");
		Click("Upgrades");
		Buy("Fuel");
		Buy("Fuel");
		Engine.Frame();
		// Two fuel purchases from 1000 coins cost 150 together and leave 850, and the price drawn
		// afterwards is 150.
		Assert.Equal((850, 2), (CoinsHandler.CoinsTotal, PlayerPrefs.GetInt("Item_3")));
		Assert.True(Shows("150"));
	}

	[Fact]
	public void SimpleUpgradeShowsMaxRefusesWithoutCoinsAndExplains()
	{
		PlayerPrefs.SetInt("Item_2", 2);
		PlayerPrefs.SetInt("Item_3", 2);
		// Fuel at level 2 costs 150, one more than the 149 held, so the purchase is refused and
		// both coins and level stay as they were. Item 2 at level 2 is what draws Max.
		PlayerPrefs.SetInt("CoinsTotal", 149);
		Load("Men");
		Click("Upgrades");
		Assert.True(Shows("Max") && Shows("150"));
		Buy("Fuel");
		Engine.Frame();
		Assert.True(Shows("Not enough coins"));
		Assert.Equal((149, 2), (CoinsHandler.CoinsTotal, CoinsHandler.Item[3]));
		// Clicking the icon itself, not its buy button, opens the fuel description.
		ClickAt(Drawn("Fuel icon"));
		Engine.Frame();
		Assert.True(Shows("Fuel upgrade"));
	}

	[Fact]
	public void NormalUpgradeOpensItsScreenWhoseBuyButtonBuysOnceAndClosesIt()
	{
		PlayerPrefs.SetInt("CoinsTotal", 600);
		Load("Men");
		Click("Weapons");
		ClickAt(Drawn("Machine gun icon"));
		Click("Buy");
		Engine.Frame();
		// Buying the machine gun from 600 coins leaves 100 and closes its screen. The cannon then
		// costs more than 100, so Item[1] stays 0.
		Assert.Equal((100, 1), (CoinsHandler.CoinsTotal, CoinsHandler.Item[4]));
		Assert.False(Shows("Buy"));
		ClickAt(Drawn("Cannon icon"));
		Click("Buy");
		Engine.Frame();
		Assert.Equal((100, 0), (CoinsHandler.CoinsTotal, CoinsHandler.Item[1]));
		Assert.True(Shows("Not enough of ") && Shows("Max"));
	}

	[Fact]
	public void NormalUpgradeShowsOnceItsPrerequisiteReachedItsLevel()
	{
		PlayerPrefs.SetInt("Item_2", 2);
		Engine.LoadScene("Men");
		// Ties the cannon's visibility to item 2 reaching level 1. Item 2 is seeded at 2, so the
		// icon shows.
		GameObject.Find("UniUpgrade (Cannon)").GetComponent<UniUpgrade>().PreviousSkillAndLvl = new Vector2(2, 1);
		Engine.Frames(2);
		Open("Weapons");
		Assert.True(Shows("Cannon icon"));
	}
}
