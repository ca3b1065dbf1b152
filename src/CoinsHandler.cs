using UnityEngine;

/// <summary>
/// Coins, alternative coins, bought upgrade levels (Item) and collected unique coins. Loaded from
/// PlayerPrefs in Awake, before any Start reads them, and saved on every change.
/// </summary>
[System.Serializable()] public class CoinsHandler : UnityEngine.MonoBehaviour {
	[System.NonSerialized()] public static  int CoinsTotal;
	[System.NonSerialized()] public static  int AlterCoinsTotal;
	
	[System.NonSerialized()] public static  int[] Item = new int[20];
	[System.NonSerialized()] public static  int[] UniqueCoin = new int[100];
	
	public Texture2D CoinPic;
	[System.NonSerialized()] public static  Texture2D CoinPicS;
	
	public string[] CantBuyUpgradeText = new string[]{"Not enough coins","Недостаточно монет"};
	[System.NonSerialized()] public static  string[] CantBuyUpgradeTextS;
	
	public virtual void Awake () 
	{
		CoinPicS = CoinPic;
		
		CantBuyUpgradeTextS = CantBuyUpgradeText;
		
		CoinsTotal = PlayerPrefs.GetInt("CoinsTotal");
		AlterCoinsTotal = PlayerPrefs.GetInt("AlterCoinsTotal");
		
		for(int i = 0; i < Item.Length; i++) Item[i] = PlayerPrefs.GetInt("Item_"+i);
		
		// SimpleItem writes these keys when a unique coin is taken.
		for(int i = 0; i < UniqueCoin.Length; i++) UniqueCoin[i] = PlayerPrefs.GetInt("UniqueCoin_"+i);
	}
	
	private static void Save()
	{
		PlayerPrefs.SetInt("CoinsTotal",CoinsTotal);
		PlayerPrefs.SetInt("AlterCoinsTotal",AlterCoinsTotal);
		
		for(int i = 0; i < Item.Length; i++) PlayerPrefs.SetInt("Item_"+i,Item[i]);
	}
	
	public static void GiveCoin(int Count)
	{
		CoinsTotal += Count;
		Save();
	}
	
	public static void GiveAltCoin(int Count)
	{
		AlterCoinsTotal += Count;
		Save();
	}
	
	public static void BuyItem(int ItemNo, int Cost)
	{
		CoinsTotal -= Cost;
		Item[ItemNo]++;
		Save();
	}
	
	/// <summary>
	/// Uses one up, e.g. an ammo box (item 9).
	/// </summary>
	public static void SellItem(int ItemNo)
	{
		Item[ItemNo]--;
		Save();
	}
	
	/// <summary>
	/// The upgrade screen of UniUpgrade's Normal mode, drawn in the middle of the screen: frame,
	/// text, cost and a buy button that buys when coins suffice, else shows NotEnoughText.
	/// A purchase closes the screen, so an entry that reached "Max" can't be bought again.
	/// </summary>
	public static void UpgradeScr(string Text, int Cost, Texture2D Frame, GUIStyle Style, int ItemNo, string BuyText, string NotEnoughText)
	{
		Rect FrameR = new Rect(Screen.width*0.3f, Screen.height*0.2f, Screen.width*0.4f, Screen.height*0.6f);
		Rect TextR = new Rect(Screen.width*0.32f, Screen.height*0.22f, Screen.width*0.36f, Screen.height*0.3f);
		Rect CostR = new Rect(Screen.width*0.32f, Screen.height*0.55f, Screen.width*0.15f, Screen.height*0.1f);
		Rect CoinR = new Rect(Screen.width*0.47f, Screen.height*0.55f, Screen.height*0.1f, Screen.height*0.1f);
		Rect BuyR = new Rect(Screen.width*0.4f, Screen.height*0.67f, Screen.width*0.2f, Screen.height*0.1f);
		
		if(Frame != null) GUI.DrawTexture(FrameR, Frame);
		GUI.Label(TextR, Text);
		GUI.Label(CostR, string.Empty+Cost, Style);
		if(CoinPicS != null) GUI.DrawTexture(CoinR, CoinPicS);
		
		if(GUI.Button(BuyR, BuyText, Style))
		{
			if(Cost <= CoinsTotal) {BuyItem(ItemNo, Cost); UniUpgrade.UpgradeIDS = -1;}
			else UMMessageLine.ShowMsg(NotEnoughText);
		}
	}
}
