/*
 * Saves, for each monster found by the Monster tag, the value of its GetStat(1) under NPC_ plus
 * its index, and the number of monsters under NPC_Count. Loading calls FollowPlayer on the monster
 * at the same index, passing true only where the stored value is 1.
 */
using UnityEngine;

/// <summary>
/// Saves, for each monster of the scene, whether it follows the player, and restores it.
/// </summary>
[System.Serializable()] public class NPCHandler : UnityEngine.MonoBehaviour {
	
	public static void SaveCharecters()
	{
		GameObject[] Monsters = GameObject.FindGameObjectsWithTag("Monster");
		
		for(int i = 0; i < Monsters.Length; i++)
		{
			Monster M = (Monster)Monsters[i].GetComponent(typeof(Monster));
			if(M != null) PlayerPrefs.SetInt("NPC_"+i,M.GetStat(1));
			else PlayerPrefs.SetInt("NPC_"+i,0);
		}
		PlayerPrefs.SetInt("NPC_Count",Monsters.Length);
	}
	
	public static void LoadCharacters()
	{
		GameObject[] Monsters = GameObject.FindGameObjectsWithTag("Monster");
		int Count = PlayerPrefs.GetInt("NPC_Count");
		
		// Monsters are matched by their position in the tag search, and extra monsters or extra
		// saved entries are skipped.
		for(int i = 0; i < Monsters.Length && i < Count; i++)
		{
			Monster M = (Monster)Monsters[i].GetComponent(typeof(Monster));
			if(M != null) M.FollowPlayer(PlayerPrefs.GetInt("NPC_"+i) == 1);
		}
	}
}
