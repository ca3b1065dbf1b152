using UnityEngine;

/// <summary>
/// Quest states by id, kept in PlayerPrefs. Quest 1 is the number of missions done, quest 2 the
/// equipped weapon (0 none, 1 cannon, 2 machine gun).
/// </summary>
[System.Serializable()] public class UMQuests : UnityEngine.MonoBehaviour {
	[System.NonSerialized()] public static  int[] Quest = new int[10];
	
	public static void LoadQuest()
	{
		for(int i = 0; i < Quest.Length; i++) Quest[i] = PlayerPrefs.GetInt("Quest_"+i);
	}
	
	public static void SaveQuest()
	{
		for(int i = 0; i < Quest.Length; i++) PlayerPrefs.SetInt("Quest_"+i,Quest[i]);
	}
	
	public static int CheckQuest(int ID)
	{
		return Quest[ID];
	}
	
	public static void SetQuest(int ID, int State)
	{
		Quest[ID] = State;
	}
}
