using UnityEngine;

/// <summary>
/// Joins the modules: module switches from the inspector, the player and scene found each frame,
/// sound requests, and the kill count, made by asking every monster to check itself.
/// </summary>
[System.Serializable()] public class Connector : UnityEngine.MonoBehaviour {
	public bool InventoryUpgrade = true;
	public bool FPS = true;
	public bool QuestSystem = true;
	public bool MessageLine = true;
	
	[System.NonSerialized()] public static  bool InventUpCon = true;
	[System.NonSerialized()] public static  bool FPSCon = true;
	[System.NonSerialized()] public static  bool QestSysCon = true;
	[System.NonSerialized()] public static  bool MessLineCon = true;
	
	// A sound request: UMSounds plays it and sets it back to 0.
	[System.NonSerialized()] public static  int PlaySound;
	
	[System.NonSerialized()] public static  int MonsterRev;
	[System.NonSerialized()] public static  int MonsterKilled;
	
	// CustomJoystick is empty, so these stay 0.
	[System.NonSerialized()] public static  int JoyInputX;
	[System.NonSerialized()] public static  int JoyInputY;
	
	[System.NonSerialized()] public static  CharacterController CahrCont;
	[System.NonSerialized()] public static  GameObject PON;
	[System.NonSerialized()] public static  string CurrentScene = "";
	
	// GunRotate keeps its own magazine and never writes this, so it stays 0.
	[System.NonSerialized()] public static  int BulletsInMagazine;
	
	private  GameObject[] Monsters;
	
	public virtual void Awake () 
	{
		InventUpCon = InventoryUpgrade;
		FPSCon = FPS;
		QestSysCon = QuestSystem;
		MessLineCon = MessageLine;
	}
	
	//Update is called once per frame
	public virtual void Update () 
	{
		PON = GameObject.FindWithTag("Player");
		if(PON != null) CahrCont = (CharacterController)PON.GetComponent(typeof(CharacterController));
		
		CurrentScene = Application.loadedLevelName;
		
		// Monster.MonsterCheck adds one to MonsterKilled for each dead monster, and one to
		// MonsterRev the first time it sees itself dead.
		MonsterKilled = 0;
		Monsters = GameObject.FindGameObjectsWithTag("Monster");
		foreach(GameObject M in Monsters) M.SendMessage("MonsterCheck");
	}
}
