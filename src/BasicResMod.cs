/*
 * Resets the static monster cap at each scene start to 100 or this map's lower limit, and
 * Respavner spends it per spawn.
 */
using UnityEngine;

[System.Serializable()] public class BasicResMod : UnityEngine.MonoBehaviour {

	public int  MaxMonstersOnThisMap = 20;
	[System.NonSerialized()] public static  int MaxMonsters = 100;
	
	
	// Use this for initialization
	public virtual void Start () 
	{
		MaxMonsters = 100;
		
		if(MaxMonstersOnThisMap<MaxMonsters) MaxMonsters = MaxMonstersOnThisMap;
		Debug.Log("Maximum of monsters is:."+MaxMonsters);
	}
}
