/*
 * Publishes inspector settings, textures and GUI styles as static fields so other scripts can read
 * them without a reference. Awake copies most values and resets CustomPause. Start scales the font
 * sizes to the screen height, resets Paused and CutSc, and only then publishes MSN, SLO and LLO,
 * so those three are not updated for this scene during other scripts' Awake.
 */
using UnityEngine;

[System.Serializable()] public class UMStats : UnityEngine.MonoBehaviour {
	[System.NonSerialized()] public static  string MSN = "";
	[System.NonSerialized()] public static  string MMN = "";
	/// <summary>
	/// Stays true until an Awake copies UsingSaveLoad.
	/// </summary>
	[System.NonSerialized()] public static  bool USL = true;
	
	[System.NonSerialized()] public static  int Lang;
	[System.NonSerialized()] public static  int Platform;
	[System.NonSerialized()] public static  int Sens;
	
	[System.NonSerialized()] public static  int UsedWarpDoor;
	
	public string  MainSceneName = "";
	public string  MainMenuName = "";
	public bool UsingSaveLoad = true;
	public int ItemsInStore;
	
	public  Texture2D GoldenStar;
	[System.NonSerialized()] public static  Texture2D GSt;
	

	public  Texture2D RamTexture;
	[System.NonSerialized()] public static  Texture2D RTe;
	

	public  Texture2D GearPic;
	[System.NonSerialized()] public static  Texture2D GPc;
	
	public Texture2D ButtonPic;
	[System.NonSerialized()] public static  Texture2D BPc;

	//Some Items Used Ändlich
	[System.NonSerialized()] public static  int StIt;
	
	//Other
	[System.NonSerialized()] public static  bool Paused;
	
	[System.NonSerialized()] public static  bool ResetItems;
	
	[System.NonSerialized()] public static  bool CutSc;
	[System.NonSerialized()] public static  bool CustomPause;
	
	public  GUIStyle SmallLetters;
	[System.NonSerialized()] public static  GUIStyle SLO;
	
	public GUIStyle LargeLetters;
	[System.NonSerialized()] public static  GUIStyle LLO;
	
		
	public GUIStyle SmallWhiteLetters;
	[System.NonSerialized()] public static  GUIStyle SWLO;
	
	public GUIStyle InactiveMenGUI;
	[System.NonSerialized()] public static  GUIStyle IMG;
	
	public GUIStyle ActiveMenGUI;
	[System.NonSerialized()] public static  GUIStyle AMG;
	
	public GUIStyle EmptyGUI;
	[System.NonSerialized()] public static  GUIStyle EGUI;
	
	public virtual void Awake () 
	{
		CustomPause = false;
	
		USL = UsingSaveLoad;
		
		StIt =  ItemsInStore;
		
		BPc = ButtonPic;

		GSt = GoldenStar;

		RTe = RamTexture;

		GPc = GearPic;

		// GUIStyle is a class, so AMG and IMG refer to the same styles whose font sizes Start
		// changes later.
		AMG = ActiveMenGUI;
		
		MMN = MainMenuName;

		IMG = InactiveMenGUI;

		SWLO = SmallWhiteLetters;

		EGUI = EmptyGUI;
	}
	//Use this for initialization
	public virtual void Start () 
	{
		// Sizes are fractions of screen height, truncated: at 1080 pixels, 0.04 gives 43, 0.2
		// gives 216 and 0.09 gives 97.
		SmallLetters.fontSize =  (int)(Screen.height*0.04f);
		LargeLetters.fontSize =  (int)(Screen.height*0.2f);
		
		InactiveMenGUI.fontSize = (int)(Screen.height*0.09f);
		ActiveMenGUI.fontSize = (int)(Screen.height*0.09f);
		
		SmallWhiteLetters.fontSize = (int)(Screen.height*0.05f);
		
		Paused = false;
		
		CutSc = false;
		
		MSN = MainSceneName;
		
		SLO = SmallLetters;
		LLO = LargeLetters;
	}
}
