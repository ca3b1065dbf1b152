using UnityEngine;

/// <summary>
/// Shows the blood effect prefab where a hit landed.
/// </summary>
[System.Serializable()] public class Fireballs : UnityEngine.MonoBehaviour {
	public GameObject Blood;
	[System.NonSerialized()] public static  GameObject BloodS;
	
	public virtual void Awake () 
	{
		BloodS = Blood;
	}
	
	public static void CastBlood(Transform Where)
	{
		if(BloodS != null) Instantiate(BloodS, Where.position, Where.rotation);
	}
}
