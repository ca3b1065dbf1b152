/*
 * Runs scene logic for the menu scene "Men" and the gameplay scenes, using the shared
 * Stat.MenState code to receive requests from UI. Start loads quests, finds scene objects by name
 * and sets HP and MP from upgrade levels in CoinsHandler.Item. UpgInit shows or hides guns, car
 * models, the fuel tank and spikes from quest and upgrade state, and is rerun periodically from
 * Update. In the menu, Update syncs buttons with quest progress and loads a scene or quits on
 * certain MenState codes. In gameplay it handles pause, out-of-MP and death states, coin rewards
 * and level completion through EndLevel.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class EventHandler : MonoBehaviour
{
	public EventHandler()
	{
		// Frame countdown until Update reruns UpgInit.
		Reinit = 30;
	}

	public virtual void Start()
	{
		// Quest state must be loaded before UpgInit and Update query CheckQuest.
		UMQuests.LoadQuest();
		gun20 = GameObject.Find("20_cannon");
		gunA = GameObject.Find("MachineGun");
		Smoke = GameObject.Find("Smoke");
		// Smoke starts hidden and is shown only once HP drops below 1 in a gameplay scene.
		Smoke.SetActive(false);
		Car_1 = GameObject.Find("Car_1");
		Car_2 = GameObject.Find("Car_2");
		Car_3 = GameObject.Find("Car_3");
		Gazoline = GameObject.Find("FuelTank 1");
		Spike = GameObject.Find("Spikes");
		Usegun20 = GameObject.Find("UniButton (UseGun)");
		UsegunA = GameObject.Find("UniButton (UseMG)");
		// Menu buttons are looked up only in "Men"; elsewhere these fields stay null, and Update
		// uses them only inside its "Men" branch.
		if (Application.loadedLevelName == "Men")
		{
			To_be_cont = GameObject.Find("UniButton(to_be_cont)");
			Mission_1 = GameObject.Find("UniButton (mission 1)");
			Mission_2 = GameObject.Find("UniButton (mission 2)");
			Mission_3 = GameObject.Find("UniButton (mission 3)");
			Mission_4 = GameObject.Find("UniButton (mission 4)");
			Mission_5 = GameObject.Find("UniButton (mission 5)");
			Mission_b = GameObject.Find("UniButton (Bonus m)");
			Har_1 = GameObject.Find("UniButton(ShowHP)");
			Har_2 = GameObject.Find("UniButton(ShowGasoline)");
			EndlessM = GameObject.Find("UniButton(endless)");
			// The endless-mode button is hidden while AlterCoinsTotal is below 10.
			if (CoinsHandler.AlterCoinsTotal < 10) EndlessM.SetActive(false);
		}
		// Item[2] at 0, 1 or 2 sets both max and current HP to 100, 150 or 200; any other value
		// leaves UMHar untouched.
		if (CoinsHandler.Item[2] == 0)
		{
			UMHar.PlayerMaxHP = 100;
			UMHar.PlayerHP = 100;
		}
		if (CoinsHandler.Item[2] == 1)
		{
			UMHar.PlayerMaxHP = 150;
			UMHar.PlayerHP = 150;
		}
		if (CoinsHandler.Item[2] == 2)
		{
			UMHar.PlayerMaxHP = 200;
			UMHar.PlayerHP = 200;
		}
		// Item[3] levels 0 to 5 step max and current MP from 100 to 200 in steps of 20; for
		// example, level 3 gives 160.
		if (CoinsHandler.Item[3] == 0)
		{
			UMHar.PlayerMaxMP = 100;
			UMHar.PlayerMP = 100;
		}
		if (CoinsHandler.Item[3] == 1)
		{
			UMHar.PlayerMaxMP = 120;
			UMHar.PlayerMP = 120;
		}
		if (CoinsHandler.Item[3] == 2)
		{
			UMHar.PlayerMaxMP = 140;
			UMHar.PlayerMP = 140;
		}
		if (CoinsHandler.Item[3] == 3)
		{
			UMHar.PlayerMaxMP = 160;
			UMHar.PlayerMP = 160;
		}
		if (CoinsHandler.Item[3] == 4)
		{
			UMHar.PlayerMaxMP = 180;
			UMHar.PlayerMP = 180;
		}
		if (CoinsHandler.Item[3] == 5)
		{
			UMHar.PlayerMaxMP = 200;
			UMHar.PlayerMP = 200;
		}
		// Runs once here so objects are correct from the first frame, not only after the first
		// countdown.
		UpgInit();
	}

	public virtual void Update()
	{
		// BackTimer debounces Escape for 20 frames. Update still runs while timeScale is 0, so the
		// countdown also works during pause.
		if (BackTimer > 0) BackTimer--;
		// Counts down from 30 and reruns UpgInit on the 31st frame, so purchases and quest changes
		// appear without reloading the scene.
		if (Reinit > 0)
		{
			Reinit--;
		}

		else
		{
			Reinit = 30;
			UpgInit();
		}
		if (Application.loadedLevelName == "Men")
		{
			// Cannon button: hidden when Item[1] is 0. Otherwise it is shown when quest slot 2 is
			// 2, or when it is 0 and Item[4] is 0, and hidden when it is 1.
			if (CoinsHandler.Item[1] == 0) Usegun20.SetActive(false);
			else if (UMQuests.CheckQuest(2) == 0 && CoinsHandler.Item[4] == 0) Usegun20.SetActive(true);
			else if (UMQuests.CheckQuest(2) == 2) Usegun20.SetActive(true);
			else if (UMQuests.CheckQuest(2) == 1) Usegun20.SetActive(false);
			// Machine-gun button: hidden when Item[4] is 0. Otherwise it is shown when quest slot
			// 2 is 0 or 1 and hidden when it is 2.
			if (CoinsHandler.Item[4] == 0) UsegunA.SetActive(false);
			else if (UMQuests.CheckQuest(2) == 0 || UMQuests.CheckQuest(2) == 1) UsegunA.SetActive(true);
			else if (UMQuests.CheckQuest(2) == 2) UsegunA.SetActive(false);
			// Codes 601 and 602 store 2 or 1 in quest slot 2, save, and reset MenState to 2 so
			// each request is applied once. The gun models follow at the next UpgInit run.
			if (Stat.MenState == 601)
			{
				UMQuests.SetQuest(2, 2);
				UMQuests.SaveQuest();
				Stat.MenState = 2;
			}
			if (Stat.MenState == 602)
			{
				UMQuests.SetQuest(2, 1);
				UMQuests.SaveQuest();
				Stat.MenState = 2;
			}
			// Campaign buttons appear only when Stat.AP1 is 1. Mission n+1 unlocks when quest slot
			// 1 exceeds n; for example, a value of 3 shows missions 1 to 4.
			if (Stat.AP1 != 1)
			{
				Mission_1.SetActive(false);
				Mission_2.SetActive(false);
				Mission_3.SetActive(false);
				Mission_4.SetActive(false);
				Mission_5.SetActive(false);
			}

			else
			{
				Mission_1.SetActive(true);
				if (UMQuests.CheckQuest(1) > 0) Mission_2.SetActive(true);
				else Mission_2.SetActive(false);
				if (UMQuests.CheckQuest(1) > 1) Mission_3.SetActive(true);
				else Mission_3.SetActive(false);
				if (UMQuests.CheckQuest(1) > 2) Mission_4.SetActive(true);
				else Mission_4.SetActive(false);
				if (UMQuests.CheckQuest(1) > 3) Mission_5.SetActive(true);
				else Mission_5.SetActive(false);
				if (UMQuests.CheckQuest(1) > 4) To_be_cont.SetActive(true);
				else To_be_cont.SetActive(false);
			}
			if (Stat.AP1 != 2) Mission_b.SetActive(false);
			else Mission_b.SetActive(true);
			// The stat displays show the same values Start assigned, recomputed each frame from
			// the upgrade levels.
			if (CoinsHandler.Item[2] == 0) ((UniButton)Har_1.GetComponent(typeof(UniButton))).ShowVal(100,100);
			if (CoinsHandler.Item[2] == 1) ((UniButton)Har_1.GetComponent(typeof(UniButton))).ShowVal(150,150);
			if (CoinsHandler.Item[2] == 2) ((UniButton)Har_1.GetComponent(typeof(UniButton))).ShowVal(200,200);
			if (CoinsHandler.Item[3] == 0) ((UniButton)Har_2.GetComponent(typeof(UniButton))).ShowVal(100,100);
			if (CoinsHandler.Item[3] == 1) ((UniButton)Har_2.GetComponent(typeof(UniButton))).ShowVal(120,120);
			if (CoinsHandler.Item[3] == 2) ((UniButton)Har_2.GetComponent(typeof(UniButton))).ShowVal(140,140);
			if (CoinsHandler.Item[3] == 3) ((UniButton)Har_2.GetComponent(typeof(UniButton))).ShowVal(160,160);
			if (CoinsHandler.Item[3] == 4) ((UniButton)Har_2.GetComponent(typeof(UniButton))).ShowVal(180,180);
			if (CoinsHandler.Item[3] == 5) ((UniButton)Har_2.GetComponent(typeof(UniButton))).ShowVal(200,200);
			// Each listed MenState code loads its scene, and -1 quits the application.
			if (Stat.MenState == 201) Application.LoadLevel("Game");
			if (Stat.MenState == 202) Application.LoadLevel("Game_1");
			if (Stat.MenState == 203) Application.LoadLevel("Game_2");
			if (Stat.MenState == 204) Application.LoadLevel("Game_3");
			if (Stat.MenState == 205) Application.LoadLevel("Game_4");
			if (Stat.MenState == 210) Application.LoadLevel("Game_5");
			if (Stat.MenState == -1) Application.Quit();
		}

		else
		{
			// Escape toggles CustomPause and timeScale together, writing MenState 1000 on pause
			// and 0 on resume.
			if (Input.GetKey(KeyCode.Escape) && BackTimer == 0)
			{
				BackTimer = 20;
				if (!UMStats.CustomPause)
				{
					UMStats.CustomPause = true;
					Time.timeScale = 0;
					Stat.MenState = 1000;
				}

				else
				{
					UMStats.CustomPause = false;
					Time.timeScale = 1;
					Stat.MenState = 0;
				}
			}
			// Codes 1001 and 1005 both resume play; 1005 also returns to the menu. timeScale is
			// reset before LoadLevel because it is global and would otherwise carry into the menu.
			if (Stat.MenState == 1001)
			{
				UMStats.CustomPause = false;
				Time.timeScale = 1;
				Stat.MenState = 0;
			}
			if (Stat.MenState == 1005)
			{
				UMStats.CustomPause = false;
				Time.timeScale = 1;
				Stat.MenState = 0;
				Application.LoadLevel("Men");
			}
			// MP below 1 sets 3001; HP below 1 sets 3002 and shows smoke. HP is checked second, so
			// with both at zero the frame ends on 3002. Neither overrides 3003 or 3010.
			if (UMHar.PlayerMP < 1)
			{
				if (Stat.MenState != 3003 && Stat.MenState != 3010)
				{
					Stat.MenState = 3001;
					UMStats.CustomPause = true;
				}
			}
			if (UMHar.PlayerHP < 1)
			{
				if (Stat.MenState != 3003 && Stat.MenState != 3010)
				{
					Stat.MenState = 3002;
					UMStats.CustomPause = true;
					Smoke.SetActive(true);
				}
			}
			// MonsterRev holds pending rewards, and one is paid per frame: Item[5] levels 0 to 5
			// give 3, 5, 8, 10, 13 or 15 coins. Several kills therefore pay out over consecutive
			// frames.
			if (Connector.MonsterRev > 0)
			{
				Connector.MonsterRev--;
				if (CoinsHandler.Item[5] == 0) CoinsHandler.GiveCoin(3);
				if (CoinsHandler.Item[5] == 1) CoinsHandler.GiveCoin(5);
				if (CoinsHandler.Item[5] == 2) CoinsHandler.GiveCoin(8);
				if (CoinsHandler.Item[5] == 3) CoinsHandler.GiveCoin(10);
				if (CoinsHandler.Item[5] == 4) CoinsHandler.GiveCoin(13);
				if (CoinsHandler.Item[5] == 5) CoinsHandler.GiveCoin(15);
			}
			// In each campaign scene, a completed quest moves MenState to 3003, and only 3010 ends
			// the level. Game and Game_1 check QuestKillMonsters, while Game_2 to Game_4 check
			// QuestFindPlace. The mission passed to EndLevel is the scene's suffix plus one, with
			// Game counting as 1.
			if (Application.loadedLevelName == "Game")
			{
				if (QuestKillMonsters.QuestCheck() && Stat.MenState != 3003 && Stat.MenState != 3010) Stat.MenState = 3003;
				if (Stat.MenState == 3010) EndLevel(1);
			}
			if (Application.loadedLevelName == "Game_1")
			{
				if (QuestKillMonsters.QuestCheck() && Stat.MenState != 3003 && Stat.MenState != 3010) Stat.MenState = 3003;
				if (Stat.MenState == 3010) EndLevel(2);
			}
			if (Application.loadedLevelName == "Game_2")
			{
				if (QuestFindPlace.QuestCheck() && Stat.MenState != 3003 && Stat.MenState != 3010) Stat.MenState = 3003;
				if (Stat.MenState == 3010) EndLevel(3);
			}
			if (Application.loadedLevelName == "Game_3")
			{
				if (QuestFindPlace.QuestCheck() && Stat.MenState != 3003 && Stat.MenState != 3010) Stat.MenState = 3003;
				if (Stat.MenState == 3010) EndLevel(4);
			}
			if (Application.loadedLevelName == "Game_4")
			{
				if (QuestFindPlace.QuestCheck() && Stat.MenState != 3003 && Stat.MenState != 3010) Stat.MenState = 3003;
				if (Stat.MenState == 3010) EndLevel(5);
			}
		}
	}

	/// <summary>
	/// Applies quest and upgrade state to scene objects; called from Start and every 31 frames from
	/// Update.
	/// </summary>
	public virtual void UpgInit()
	{
		if (UMQuests.CheckQuest(2) != 1) gun20.SetActive(false);
		else gun20.SetActive(true);
		if (UMQuests.CheckQuest(2) != 2) gunA.SetActive(false);
		else gunA.SetActive(true);
		// Each else binds to the nearest if. Outside "Men", the fire button is used unless quest
		// slot 2 is 0; in "Men" it is always off.
		if (Application.loadedLevelName != "Men") if (UMQuests.CheckQuest(2) == 0) GunRotate.UsingFireButton = false;
		else GunRotate.UsingFireButton = true;
		else GunRotate.UsingFireButton = false;
		// Exactly one car model is active for Item[2] of 0, 1 or 2; other values leave all three
		// unchanged.
		if (CoinsHandler.Item[2] == 0)
		{
			Car_1.SetActive(true);
			Car_2.SetActive(false);
			Car_3.SetActive(false);
		}
		if (CoinsHandler.Item[2] == 1)
		{
			Car_1.SetActive(false);
			Car_2.SetActive(true);
			Car_3.SetActive(false);
		}
		if (CoinsHandler.Item[2] == 2)
		{
			Car_1.SetActive(false);
			Car_2.SetActive(false);
			Car_3.SetActive(true);
		}
		// The fuel tank needs Item[3] above 0 and the spikes need Item[8] above 0.
		if (CoinsHandler.Item[3] == 0) Gazoline.SetActive(false);
		else Gazoline.SetActive(true);
		if (CoinsHandler.Item[8] == 0) Spike.SetActive(false);
		else Spike.SetActive(true);
	}

	/// <summary>
	/// Writes Mission to quest slot 1 only if it is higher, so replaying an earlier mission never
	/// lowers progress. For example, with progress 3, EndLevel(2) saves nothing. It then returns to
	/// the menu.
	/// </summary>
	public virtual void EndLevel(int Mission)
	{
		if (UMQuests.CheckQuest(1) < Mission)
		{
			UMQuests.SetQuest(1, Mission);
			UMQuests.SaveQuest();
		}
		Application.LoadLevel("Men");
	}

	public virtual void Main()
	{
	}

	private int Reinit;

	private GameObject Smoke;

	private GameObject Gazoline;

	private GameObject Spike;

	private GameObject gun20;

	private GameObject gunA;

	private GameObject Usegun20;

	private GameObject UsegunA;

	private GameObject Mission_1;

	private GameObject Mission_2;

	private GameObject Mission_3;

	private GameObject Mission_4;

	private GameObject Mission_5;

	private GameObject Mission_b;

	private GameObject To_be_cont;

	private GameObject Har_1;

	private GameObject Har_2;

	private GameObject EndlessM;

	private GameObject Car_1;

	private GameObject Car_2;

	private GameObject Car_3;

	private int BackTimer;

	private int randVal;

	private bool AdShown;
}
