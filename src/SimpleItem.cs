/*
 * Turns an object into a pickup that compares its distance to the object named ItemTaker each
 * frame. Within 2 units it applies its effect, records any unique ID in CoinsHandler.UniqueCoin
 * and PlayerPrefs, requests a sound, and deactivates itself. Start hides unique items already
 * recorded. Player and PlayerT are static, so every item shares one lookup.
 */
using UnityEngine;

public class SimpleItem : MonoBehaviour
{
	public bool ManaFullRestore;
	bool Do;
	public bool AddAltCoin;
	public int UniqueItemID;
	public int PlaySoundID;
	[System.NonSerialized]
	public static GameObject Player;
	[System.NonSerialized]
	public static Transform PlayerT;
	float DistTP;
	GameObject DroppedItemObj;
	Transform DroppedItemObjT;
	bool ItemDropped = true;
	
	public virtual void Start () {
		DroppedItemObj = gameObject;
		DroppedItemObjT = DroppedItemObj.transform;
		
		// Zero or less means the item is not unique and always appears.
		if(UniqueItemID>0&&CoinsHandler.UniqueCoin[UniqueItemID]!=0)
			DroppedItemObj.SetActive(false);
	}
	
	public virtual void Update () {
		if(Player==null)
		{
			Player = GameObject.Find("ItemTaker");
			if(Player!=null)
				PlayerT = Player.transform;
		}
		
		if(ItemDropped==true)
		{
			DistTP = Vector3.Distance(PlayerT.position,DroppedItemObjT.position);
			
			if(DistTP<2)
			{
				// Mana and coin share the Do flag, so an item with both set restores mana only.
				if(ManaFullRestore==true&&Do==false)
				{
					Do=true;
					UMHar.PlayerMP = UMHar.PlayerMaxMP;
				}
				
				if(AddAltCoin==true&&Do==false)
				{
					Do=true;
					CoinsHandler.GiveAltCoin(1);
				}
				
				if(UniqueItemID>0)
				{
					CoinsHandler.UniqueCoin[UniqueItemID]=1;
					PlayerPrefs.SetInt("UniqueCoin_"+UniqueItemID,1);
				}
				
				if(PlaySoundID>0)
					Connector.PlaySound = PlaySoundID;
				
				ItemDropped=false;
				DroppedItemObj.SetActive(false);
			}
		}
	}
}
