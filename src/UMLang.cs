using UnityEngine;

/// <summary>
/// Texts shown by the save system.
/// </summary>
[System.Serializable()] public class UMLang : UnityEngine.MonoBehaviour {
	[System.NonSerialized()] public static  string GameSaved = "Game saved";
}
