using UnityEngine;

/// <summary>
/// The player's values: HP, fuel (MP) with their maxima, and experience. Also the component on the
/// player car that receives the monsters' SendMessage("TakeDamage", damage).
/// </summary>
[System.Serializable()] public class UMHar : UnityEngine.MonoBehaviour {
	[System.NonSerialized()] public static  float PlayerHP;
	[System.NonSerialized()] public static  float PlayerMaxHP;
	[System.NonSerialized()] public static  float PlayerMP;
	[System.NonSerialized()] public static  float PlayerMaxMP;
	
	[System.NonSerialized()] public static  int CurrentExp;
	
	public virtual void TakeDamage (float Damage) 
	{
		PlayerHP -= Damage;
	}
	
	public static void SaveHar()
	{
		PlayerPrefs.SetFloat("PlayerHP",PlayerHP);
		PlayerPrefs.SetFloat("PlayerMaxHP",PlayerMaxHP);
		PlayerPrefs.SetFloat("PlayerMP",PlayerMP);
		PlayerPrefs.SetFloat("PlayerMaxMP",PlayerMaxMP);
	}
	
	// A value that was never saved keeps its current one.
	public static void LoadHar()
	{
		PlayerHP = PlayerPrefs.GetFloat("PlayerHP",PlayerHP);
		PlayerMaxHP = PlayerPrefs.GetFloat("PlayerMaxHP",PlayerMaxHP);
		PlayerMP = PlayerPrefs.GetFloat("PlayerMP",PlayerMP);
		PlayerMaxMP = PlayerPrefs.GetFloat("PlayerMaxMP",PlayerMaxMP);
	}
	
	public static void SaveLevels()
	{
		PlayerPrefs.SetInt("CurrentExp",CurrentExp);
	}
	
	public static void LoadLvlSeed()
	{
		CurrentExp = PlayerPrefs.GetInt("CurrentExp",CurrentExp);
	}
}
