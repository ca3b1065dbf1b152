using UnityEngine;

/// <summary>
/// On the goal place of a level: the quest is met once the player has come within Radius of it in
/// this scene.
/// </summary>
[System.Serializable()] public class QuestFindPlace : UnityEngine.MonoBehaviour {
	public float Radius = 3;
	
	[System.NonSerialized()] public static  bool PlaceReached;
	
	private  GameObject Player;
	
	public virtual void Awake () 
	{
		PlaceReached = false;
	}
	
	//Update is called once per frame
	public virtual void Update () 
	{
		Player = GameObject.FindWithTag("Player");
		
		if(Player != null)
		if(Vector3.Distance(Player.transform.position, transform.position) <= Radius) PlaceReached = true;
	}
	
	public static bool QuestCheck()
	{
		return PlaceReached;
	}
}
