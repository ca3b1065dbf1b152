/*
 * Moves the player to one of up to six numbered warp exits or to an unnumbered one. Start copies
 * the inspector exits into slots 1 to 6 and caches their transforms. PlacePlayer can fill empty
 * slots by name, looks up slot 0 by name on each call, then moves the player to the chosen slot.
 */
using UnityEngine;

[System.Serializable()] public class WarpExitController : UnityEngine.MonoBehaviour {
	[System.NonSerialized()] public static  int Exits = 6;
	[System.NonSerialized()] public static int ExitCount;
	[System.NonSerialized()] public static  Transform[] Exitt = new Transform[Exits+1];
	[System.NonSerialized()] public static  GameObject[] Exito = new GameObject[Exits+1];
	[System.NonSerialized()] public static  GameObject Player;
	
	public GameObject Exit1;
	public GameObject Exit2;
	public GameObject Exit3;
	public GameObject Exit4;
	public GameObject Exit5;
	public GameObject Exit6;
	
	public bool AutoFill = true;
	
	[System.NonSerialized()] public static  bool AF = true;
	// Use this for initialization
	public virtual void Start () 
	{
		AF = AutoFill;
		Exito[1] = Exit1;
		Exito[2] = Exit2;
		Exito[3] = Exit3;
		Exito[4] = Exit4;
		Exito[5] = Exit5;
		Exito[6] = Exit6;
		ExitCount = Exits;
		
		// Stops before 0, so slot 0 is filled only by PlacePlayer.
		for(; ExitCount != 0 ; ExitCount--) if(Exito[ExitCount]!=null) Exitt[ExitCount] = Exito[ExitCount].transform;
	}
	
	public static void PlacePlayer(int Where)
	{
			if(AF) FindWarpExits();
			
			Player = GameObject.FindWithTag("Player");
			
			Exito[0] = GameObject.Find("WarpExit");
			
			if( Exito[0] != null) Exitt[0] = Exito[0].transform;
			
			Player.transform.position = Exitt[Where].position;
	}
	
	public static void FindWarpExits()
	{
		ExitCount = Exits;
		
		for(; ExitCount != 0 ; ExitCount--)
		
		if(Exito[ExitCount] == null)
		{
			// Names follow the slot, e.g. slot 3 looks for WarpExit3, and slots already set are
			// kept.
			Exito[ExitCount] = GameObject.Find("WarpExit"+ ExitCount);
			
			if( Exito[ExitCount] != null)
			{
			Exitt[ExitCount] = Exito[ExitCount].transform;
			}
		}
	}
}
