/*
 * Keeps pools of inactive clones for the first three drop prefabs and shows one at a point when an
 * item ID drops. Start counts the nonzero IDs and builds five clones per pool. ShowDrop maps an
 * item ID to its slot in the ID list, moves that slot's next clone above the point, activates it
 * and advances a ring index per slot. GetLastDrop returns the clone just shown, so it must follow
 * ShowDrop.
 */
using UnityEngine;

[System.Serializable()] public class DropController : UnityEngine.MonoBehaviour {
	//Varebles  *************************************
	
	[System.NonSerialized()] public static  int DropMassiveSize = 10;
	[System.NonSerialized()] public static  int DropCountStat = 4;
	/// <summary>
	/// DropCount serves only as the per-slot loop counter while the pools are built.
	/// </summary>
	[System.NonSerialized()] public static  int[] DropCount = new int[DropMassiveSize];
	
	[System.NonSerialized()] public static  int ItemsTotal ;
	
	public  GameObject[] Drop = new GameObject[DropMassiveSize];
	public  int[] IDOfDrop = new int[DropMassiveSize];
	[System.NonSerialized()] public static  int[] IDOfDropS = new int[DropMassiveSize];
	[System.NonSerialized()] public static  int IDOfDropL;
	
	private  int HowManyItemsCanBe = DropMassiveSize-1;
	
	//Drops
	[System.NonSerialized()] public static  int[] DropInstInUse = new int[DropMassiveSize];
	[System.NonSerialized()] public static  GameObject[] Drop_0 = new GameObject[DropMassiveSize+1];
	[System.NonSerialized()] public static  GameObject[] Drop_1 = new GameObject[DropMassiveSize+1];
	[System.NonSerialized()] public static  GameObject[] Drop_2 = new GameObject[DropMassiveSize+1];
	
	[System.NonSerialized()] public static  GameObject LastDroppedObject ;

	public virtual void Awake () 
	{
		// Array assignment shares the reference, so ItemDrop and ShowDrop read the inspector array
		// itself.
		IDOfDropS = IDOfDrop;
	}
	
	//Use this for initialization
	public virtual void Start () 
	{
		ItemsTotal = 0;
		
		// Counts nonzero IDs while the counter runs 9 down to 0, e.g. {5, 7, 0, ...} gives 2.
		for(; HowManyItemsCanBe != -1 ; HowManyItemsCanBe--) if(IDOfDrop[HowManyItemsCanBe] != 0) ItemsTotal++;
		
		if(Drop[0] != null)
		{
			DropCount[0] = DropCountStat;
			
			// Runs with the counter at 4, 3, 2, 1, 0: each pass clones into index n, then hides it
			// and steps down, giving five hidden clones in indices 0 to 4.
			for(; DropCount[0] != -1 ; Drop_0[DropCount[0]].SetActive(false), DropCount[0] = DropCount[0]-1) Drop_0[DropCount[0]] = (GameObject)Instantiate(Drop[0], new Vector3(0,0,0), Quaternion.identity);
		}
		
		if(Drop[1] != null)
		{
			DropCount[1] = DropCountStat;
			
			for(; DropCount[1] != -1 ; Drop_1[DropCount[1]].SetActive(false), DropCount[1] = DropCount[1]-1) Drop_1[DropCount[1]] = (GameObject)Instantiate(Drop[1], new Vector3(0,0,0), Quaternion.identity);
		}
		
		if(Drop[2] != null)
		{
			DropCount[2] = DropCountStat;
			
			for(; DropCount[2] != -1 ; Drop_2[DropCount[2]].SetActive(false), DropCount[2] = DropCount[2]-1) Drop_2[DropCount[2]] = (GameObject)Instantiate(Drop[2], new Vector3(0,0,0), Quaternion.identity);
		}
	}
	//=========================================
	public static void ShowDrop(int DTS,Vector3 Where)
	{
		IDOfDropL = IDOfDropS.Length - 1;
		
		while(IDOfDropL != -1) if(IDOfDropS[IDOfDropL] != DTS) IDOfDropL--;
		
		else
		{
			DTS = IDOfDropL;
			IDOfDropL = -1;
		}
		
		if(DTS == 0)
		{
			Drop_0[DropInstInUse[DTS]].transform.position = new Vector3(Where.x,Where.y+1,Where.z);
			Drop_0[DropInstInUse[DTS]].SetActive(true);
			LastDroppedObject = Drop_0[DropInstInUse[DTS]];
		}
		
		if(DTS == 1)
		{
			Drop_1[DropInstInUse[DTS]].transform.position = new Vector3(Where.x,Where.y+1,Where.z);
			Drop_1[DropInstInUse[DTS]].SetActive(true);
			LastDroppedObject = Drop_1[DropInstInUse[DTS]];
		}
		
		if(DTS == 2)
		{
			Drop_2[DropInstInUse[DTS]].transform.position = new Vector3(Where.x,Where.y+1,Where.z);
			Drop_2[DropInstInUse[DTS]].SetActive(true);
			LastDroppedObject = Drop_2[DropInstInUse[DTS]];
		}
		
		//CHANGE DROP INSTANSE
		
		if(DropInstInUse[DTS]>=DropCountStat) DropInstInUse[DTS] = 0;
		else DropInstInUse[DTS] = DropInstInUse[DTS]+1;
		
	}
	
	public static GameObject GetLastDrop()
	{
		return LastDroppedObject;
	}
}
