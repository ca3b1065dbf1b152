using UnityEngine;

/// <summary>
/// The kill quest of a level: met once Connector.MonsterKilled reaches MonstersToKill.
/// </summary>
[System.Serializable()] public class QuestKillMonsters : UnityEngine.MonoBehaviour {
	public int MonstersToKill = 10;
	[System.NonSerialized()] public static  int MTK;
	
	public virtual void Awake () 
	{
		MTK = MonstersToKill;
	}
	
	public static bool QuestCheck()
	{
		return Connector.MonsterKilled >= MTK;
	}
}
