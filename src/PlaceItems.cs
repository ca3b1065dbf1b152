using UnityEngine;

/// <summary>
/// Saves which placed pickups of the scene are taken (hidden), and hides them again on load.
/// </summary>
[System.Serializable()] public class PlaceItems : UnityEngine.MonoBehaviour {
	public GameObject[] Items;
	[System.NonSerialized()] public static  GameObject[] ItemsS;
	
	public virtual void Awake () 
	{
		ItemsS = Items;
	}
	
	public static void SaveState()
	{
		if(ItemsS == null) return;
		
		// Entries of a previous scene compare equal to null and are skipped.
		for(int i = 0; i < ItemsS.Length; i++) if(ItemsS[i] != null)
		{
			if(ItemsS[i].activeInHierarchy) PlayerPrefs.SetInt("Placed_"+Application.loadedLevelName+"_"+i,0);
			else PlayerPrefs.SetInt("Placed_"+Application.loadedLevelName+"_"+i,1);
		}
	}
	
	public static void LoadState()
	{
		if(ItemsS == null) return;
		
		for(int i = 0; i < ItemsS.Length; i++) if(ItemsS[i] != null)
		{
			if(PlayerPrefs.GetInt("Placed_"+Application.loadedLevelName+"_"+i) == 1) ItemsS[i].SetActive(false);
		}
	}
}
