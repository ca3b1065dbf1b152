/*
 * Links a waypoint to up to four patrol targets and hands a monster one of them at random. If none
 * is set in the inspector, Start fills all four from objects tagged AdvansedWaypoint by running
 * CheckClose over the whole list four times, each pass picking the nearest entry not yet linked.
 * WID rolls a slot and sends FindNextWaypoint to the monster. CheckClose works through the shared
 * fields AdvWay, PointsCount, DistToAdv and ClosestAdvWay, so PointsCount and DistToAdv must be
 * reset before each pass.
 */
using UnityEngine;

[System.Serializable()] public class AdvansedWaypoint : UnityEngine.MonoBehaviour {

	public GameObject WaypointToMove_1;
	public GameObject WaypointToMove_2;
	public GameObject WaypointToMove_3;
	public GameObject WaypointToMove_4;
	
	private GameObject Cube;
	
	private GameObject[] AdvWay;
	
	private GameObject ClosestAdvWay;
	private  int PointsCount;
	
	/// <summary>
	/// Upper bound for a pass: entries 1001 units or farther away are never picked.
	/// </summary>
	private  float DistToAdv = 1000;
	
	private  int WayRandom;
	
	//waypoint ingine script^
	public virtual void Start () 
	{
		if(WaypointToMove_1 == null && WaypointToMove_2 == null && WaypointToMove_3 == null && WaypointToMove_4 == null) 
		{
		AdvWay = GameObject.FindGameObjectsWithTag("AdvansedWaypoint");
		// With no tagged objects the count is -1, so each loop is skipped.
		PointsCount = AdvWay.Length-1;
		while(PointsCount !=-1) CheckClose();
		
		
		WaypointToMove_1 = ClosestAdvWay;
		
		DistToAdv = 1000;
		PointsCount = AdvWay.Length-1;
		while(PointsCount !=-1) CheckClose();
		
		WaypointToMove_2 = ClosestAdvWay;
		
		
		DistToAdv = 1000;
		PointsCount = AdvWay.Length-1;
		while(PointsCount !=-1) CheckClose();
		
		WaypointToMove_3 = ClosestAdvWay;
		
		DistToAdv = 1000;
		PointsCount = AdvWay.Length-1;
		while(PointsCount !=-1) CheckClose();
		
		WaypointToMove_4 = ClosestAdvWay;
		
		
		}
		
		//Waypointbounse
		Cube = transform.GetChild(0).gameObject;
		Cube.SetActive(false);
		
	}
	
	public virtual void WID(GameObject Monster)
	{
		// Range(1,5) yields 1 to 4. A null choice falls through to the next slot, and past slot 4
		// it sends the first slot that is set.
		WayRandom = Random.Range(1,5);
	
		if(WaypointToMove_1 == null && WaypointToMove_2 == null && WaypointToMove_3 == null && WaypointToMove_4 == null) Debug.Log("Can't patrol, don't have a waypoint.");
		else
		{
		// A sent slot leaves WayRandom at its own number, so the later checks fail and one message
		// goes out per call.
		if(WayRandom == 1) if(WaypointToMove_1 == null) WayRandom = 2; else Monster.SendMessage("FindNextWaypoint", WaypointToMove_1);
		if(WayRandom == 2) if(WaypointToMove_2 == null) WayRandom = 3; else Monster.SendMessage("FindNextWaypoint", WaypointToMove_2);
		if(WayRandom == 3) if(WaypointToMove_3 == null) WayRandom = 4; else Monster.SendMessage("FindNextWaypoint", WaypointToMove_3);
		if(WayRandom == 4) if(WaypointToMove_4 == null) WayRandom = 100; else Monster.SendMessage("FindNextWaypoint", WaypointToMove_4);
		if(WayRandom == 100) Monster.SendMessage("FindNextWaypoint", WaypointToMove_1 != null ? WaypointToMove_1 : WaypointToMove_2 != null ? WaypointToMove_2 : WaypointToMove_3);
		}
	}
	
	public virtual void CheckClose()
	{
		// Entries within 1 unit, such as this object itself, are skipped, and so are those already
		// linked, so an entry is never picked twice.
		if(((AdvWay[PointsCount] != WaypointToMove_1 && AdvWay[PointsCount] != WaypointToMove_2 && AdvWay[PointsCount] != WaypointToMove_3)) &&  ((Vector3.Distance(AdvWay[PointsCount].transform.position, this.transform.position)) < (DistToAdv+1)) )  
		if( ((Vector3.Distance(AdvWay[PointsCount].transform.position, this.transform.position) > (1))))
		{
		ClosestAdvWay = AdvWay[PointsCount];
		
		// The bound follows the current pick, but with the +1 slack a later entry up to 1 unit
		// farther still replaces it, e.g. best 5.0 and candidate 5.6 < 6.
		DistToAdv = Vector3.Distance(ClosestAdvWay.transform.position, this.transform.position);
		}
		PointsCount--;
	}
}
