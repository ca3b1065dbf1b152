using UnityEngine;

/// <summary>
/// The inventory that drops fill, kept in PlayerPrefs. Item[39] is bullets.
/// </summary>
[System.Serializable()] public class UMItems : UnityEngine.MonoBehaviour {
	[System.NonSerialized()] public static  int[] Item = new int[40];
	
	public static void GiveItem(int Count, int ID)
	{
		Item[ID] += Count;
	}
	
	public static void SaveItems()
	{
		for(int i = 0; i < Item.Length; i++) PlayerPrefs.SetInt("Inv_"+i,Item[i]);
	}
	
	public static void LoadItems()
	{
		for(int i = 0; i < Item.Length; i++) Item[i] = PlayerPrefs.GetInt("Inv_"+i);
	}
}
