/*
 * Rolls a one-time item drop when this monster's HP reaches 0 and gives the item once the player
 * comes close. Update polls the Monster component's HP on a countdown. DropItems picks an ID and
 * shows it through DropController. The pickup check then runs each frame until the item is
 * collected.
 */
using UnityEngine;

[System.Serializable()] public class ItemDrop : UnityEngine.MonoBehaviour {
	//IDS
	
	private  int[] ItemID = new int[DropController.DropMassiveSize];
	
	private  int ItenToGive;
	
	//RANDOM
	private  int RandomItemVal;
	
	//INTs
	public int ChanseToDrop;
	
	//Drop chanse
	private  int Rand;
	
	//BOOLS
	private  bool Drop;
	
	private  bool ItemDropped;
	
	//Gameobjects
	private GameObject DroppedItemObj;

	//Monster
	private GameObject MonsterObj;
	private Transform MonsterObjT;

	//Monster HP 
	private  int MonsterHP = 100;
	
	//Player
	[System.NonSerialized()] public static  GameObject Player;
	[System.NonSerialized()] public static  Transform PlayerT;
	
	//FLOATS
	private  float DistTP;
	
	
	
	/// <summary>
	/// Counts 10 down to 0 and checks on the next frame, so HP is read every 11th frame.
	/// </summary>
	private  int Couner=10;
	
	public virtual void Start () 
	{
		ItemID = DropController.IDOfDropS;
		
		MonsterObj = this.gameObject;
		MonsterObjT = MonsterObj.transform;
	}
	
	public virtual void Update () 
	{
		if(Player == null)
		{
			Player = GameObject.FindWithTag("Player");
			if(Player!=null) PlayerT = Player.transform;
		}
		
		//Drop
		if(!Drop)
		if(Couner>0) Couner--;
		else
		{
			Couner = 10;
			MonsterHP = (int)((Monster)MonsterObj.GetComponent(typeof(Monster))).MonsterHPCheck();
			if(MonsterHP<=0) DropItems();
		}
		
		//Collection
		if(ItemDropped)
		{
			// Distance is measured to the monster, while the shown drop sits 1 unit above it.
			DistTP = Vector3.Distance(PlayerT.position, MonsterObjT.position);
			if(DistTP<0.6f)
			{
				UMItems.GiveItem(1 , ItenToGive);
				
				ItemDropped = false;
				DroppedItemObj.SetActive(false);
			}
		}
		
	}
	
	public virtual void DropItems()
	{
		Rand = Random.Range(0, 100);
		
		// Rand is 0 to 99, so ChanseToDrop is the percent chance: 0 never drops, 100 always does.
		if(ChanseToDrop>Rand)
		{
			// The index runs 0 to ItemsTotal-1, so only the first ItemsTotal IDs can drop.
			RandomItemVal = Random.Range(0, DropController.ItemsTotal);
			
			ItenToGive = ItemID[RandomItemVal];
			
			Debug.Log(DropController.ItemsTotal+" Drop "+ItenToGive);
			
			DropController.ShowDrop(ItenToGive , this.transform.position);
			
			ItemDropped = true;
			DroppedItemObj = DropController.GetLastDrop();
		}
		
		// Set even on a failed roll, so each monster rolls only once.
		Drop = true;
	}
}
