using UnityEngine;

/// <summary>
/// Menu and level state codes shared by the scripts. MenState is reset on every scene start, so a
/// level left with 3010 or 1005 opens the menu at its main screen.
/// </summary>
[System.Serializable()] public class Stat : UnityEngine.MonoBehaviour {
	[System.NonSerialized()] public static  int MenState;
	[System.NonSerialized()] public static  int AP1;
	
	public virtual void Awake () 
	{
		MenState = 0;
	}
}
