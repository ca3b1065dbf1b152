/*
 * Saves the player's position, scene and linked game state to PlayerPrefs and restores them across
 * a scene load. LoadPlayer reads the saved scene name, loads stats, switches scenes and leaves the
 * static PlacePlayer flag set. Update in the loaded scene then places the player, reloads NPCs and
 * raises LoadInv and LoadQuest, which the rest of that same Update call handles. SavePlayer saves
 * the other systems before it stores the coordinates.
 */
using UnityEngine;

[System.Serializable()] public class UMSaveLoad : UnityEngine.MonoBehaviour {

	//Persistent  variables
	[System.NonSerialized()] public static  float PlayerX = 0.0f;
	[System.NonSerialized()] public static  float PlayerY = 0.0f;
	[System.NonSerialized()] public static  float PlayerZ = 0.0f;
	
	[System.NonSerialized()] public static  bool PlacePlayer = false;
	
	//Variables
	[System.NonSerialized()] public static  GameObject PlayerOneO     = null;
	
	[System.NonSerialized()] public static  string SavedSceneName = "";
	
	[System.NonSerialized()] public static  bool LoadInv;
	[System.NonSerialized()] public static  bool LoadQuest;
	
	
	//Update is called once per frame
	public virtual void Update () 
	{
		if(PlacePlayer)
		if(SavedSceneName==Application.loadedLevelName)
		{
			PlayerX = PlayerPrefs.GetFloat("PlayerX");
			PlayerY = PlayerPrefs.GetFloat("PlayerY");
			PlayerZ = PlayerPrefs.GetFloat("PlayerZ");
	
			UnityEngine.Debug.Log("UMSaveLoad: Placing Player to:"+PlayerX+"-"+PlayerY+"-"+PlayerZ);
			
			PlayerOneO = GameObject.FindWithTag("Player");
			PlayerOneO.transform.position = new Vector3(PlayerX,PlayerY,PlayerZ);
			
			PlacePlayer = false;

			LoadInv = true;
			
			LoadQuest=true;
			
			NPCHandler.LoadCharacters();
		}
		
		
		
		/// 
		/// Loading inventory **************
		/// 
		
		if(LoadInv)
		{
			LoadInv = false;
			
			if(Connector.InventUpCon)
			{
				UMItems.LoadItems();
				PlaceItems.LoadState();
			}
		}
		
		/// 
		/// Loading Quest system **************
		/// 
		
		if(LoadQuest)
		{
			LoadQuest = false;
			if(Connector.QestSysCon) UMQuests.LoadQuest();
		}
	}
	
	
	/// 
	/// SAVING  PLAYER**************
	/// 
	
	public static void SavePlayer()
	{
		if(Connector.PON == null)
		UnityEngine.Debug.Log("UMSaveLoad: Saving failed. Can't find player.");
		else
		{
			PlayerPrefs.SetFloat("SaveSlot",1);
			
			SavedSceneName = Connector.CurrentScene;
			
			
			
			if(Connector.InventUpCon)
			{
				if(Connector.FPSCon)
				{
					// Rounds in the magazine go back into item 39 before saving, so the saved
					// count includes them and the magazine is left empty.
					UMItems.Item[39]+=Connector.BulletsInMagazine;
					Connector.BulletsInMagazine = 0;
				}
				UMItems.SaveItems();
				PlaceItems.SaveState();
				NPCHandler.SaveCharecters();
			}
			if(Connector.QestSysCon) UMQuests.SaveQuest();
			if(Connector.MessLineCon) UMMessageLine.ShowMsg(UMLang.GameSaved);
			UMHar.SaveHar();
			UMHar.SaveLevels();
			
			PlayerOneO = GameObject.FindWithTag("Player");
			
			if(PlayerOneO!=null)
			{
			PlayerX = PlayerOneO.transform.position.x;
			PlayerY = PlayerOneO.transform.position.y;
			PlayerZ = PlayerOneO.transform.position.z;
			
			PlayerPrefs.SetFloat("PlayerX",PlayerX);
			PlayerPrefs.SetFloat("PlayerY",PlayerY);
			PlayerPrefs.SetFloat("PlayerZ",PlayerZ);
			
			// The scene name is stored only alongside coordinates, so a save without a player
			// keeps whatever name was stored before.
			PlayerPrefs.SetString("SavedSceneName",SavedSceneName);
			
			UnityEngine.Debug.Log("UMSaveLoad: Saving "+Connector.PON + " in:"+PlayerX+"-"+PlayerY+"-"+PlayerZ);
			}
			else
			UnityEngine.Debug.Log("UMSaveLoad: Saving failed. Can't find player.");
		}
		
	}
	
	/// 
	/// LOADING PLAYER **************
	/// 
	
	public static void LoadPlayer()
	{
		// Cleared first so that a failed load does not place the player.
		PlacePlayer = false;
			SavedSceneName = PlayerPrefs.GetString("SavedSceneName");
			UMHar.LoadHar();
			UMHar.LoadLvlSeed();
			if(Connector.QestSysCon) UMQuests.LoadQuest();
			
			// An empty name means no save was made, and PlacePlayer stays false.
			if(string.IsNullOrEmpty(SavedSceneName))
			UnityEngine.Debug.Log("UMSaveLoad: Loading failed. Nothing to load.");
			else
			{
			UnityEngine.Debug.Log("UMSaveLoad: Loading:"+SavedSceneName);
			Application.LoadLevel(SavedSceneName);
			
			PlacePlayer = true;
			}
	}
	
	
}
