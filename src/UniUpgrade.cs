/*
 * Draws one upgrade entry in a menu and handles buying it, only while Stat.MenState equals
 * ShowOnMenState. The owned level is CoinsHandler.Item[UpgradeItemNo]. In Normal mode each level
 * is its own entry, drawn only when it is the next level to buy and any prerequisite is met;
 * clicking it opens CoinsHandler.UpgradeScr. In Simple mode one entry shows level pips, the price
 * and a buy button that calls CoinsHandler.BuyItem directly. Start builds every rectangle from
 * InsertPoint and Size as screen fractions.
 */
using UnityEngine;

[System.Serializable]
public class UniUpgrade : MonoBehaviour {
public int UpgradeID = 0;
[System.NonSerialized]
public static int UpgradeIDS = 0;

public Vector2 UpgrLvlAndMaxLvl;

/*
x - own lvl
y - max lvl
*/
public int ShowOnMenState;
/// <summary>
/// Index into CoinsHandler.Item that holds the owned level of this upgrade.
/// </summary>
public int UpgradeItemNo;

public int UpgradeCost;

public string[] UpgradeText = new string[2];

[System.NonSerialized]
public static GUIStyle EmtyGUI;
public GUIStyle ButtonStyle;
[System.NonSerialized]
public static Texture2D CoinPic;
Rect CoinsAfterPrise;
public Texture2D Ramka;
public Texture2D UpgradeButton;

/// <summary>
/// x is the Item index of a prerequisite upgrade, or -1 for none; y is the prerequisite level
/// needed.
/// </summary>
public Vector2 PreviousSkillAndLvl;
int PreviousCheck=-1;
bool ShowUpgrScr = false;

public Vector2 InsertPoint;

Rect PlaceForThis;
Rect CostR;
Rect CostR1;
Rect ShowLvlR;

public Texture2D UpgradeItemIcon;
public Texture2D UpgradeEachLevel;

public float Size=0.1f;

public UpgradeSys UpgradeSystem;
/// <summary>
/// In Simple mode only slots 0 to 2 are set and drawn, one pip for each owned level up to three.
/// </summary>
Rect[] UpgradeQads = new Rect[5];
	
/// <summary>
/// Indexed by UMStats.Lang: 0 for English, 1 for Russian.
/// </summary>
string[] DotEnText = new string[2];
string[] BuyText = new string[2];

	public virtual void Start () {
		
	// For example, a base cost of 100 with 2 levels owned becomes 300.
	if(UpgradeSystem == UpgradeSys.Simple)UpgradeCost *= (CoinsHandler.Item[UpgradeItemNo]+1);
		
		
		
		DotEnText[0]="Not enough of ";
		DotEnText[1]="Недостаточно ";
		
		
		BuyText[0]="Buy";
		BuyText[1]="Купить";
		
		ButtonStyle.fontSize = (int)(Screen.height * 0.09f);
		
		EmtyGUI = UMStats.EGUI;
		CoinPic = CoinsHandler.CoinPicS;
		
		// The icon square is sized by screen width, so it stays square on any aspect ratio.
		PlaceForThis = new Rect (Screen.width*InsertPoint.x,
		  Screen.height*InsertPoint.y,
		  Screen.width*Size,Screen.width*Size);
		                         
		if(UpgradeSystem == UpgradeSys.Normal)ShowLvlR = new Rect (Screen.width*InsertPoint.x,
		                         Screen.height*(InsertPoint.y*1.05f),
		                         Screen.width*(Size/3),Screen.width*(Size/2.5f));
		if(UpgradeSystem == UpgradeSys.Simple)ShowLvlR = new Rect (Screen.width*(InsertPoint.x-0.01f),
		                         Screen.height*(InsertPoint.y),
		                         Screen.width*Size*4.5f,Screen.width*(Size));
		                         
		if(UpgradeSystem == UpgradeSys.Normal)CostR = new Rect (Screen.width*(InsertPoint.x*1.02f),
		                         Screen.height*((InsertPoint.y+Size*1.3f)),
		                         Screen.width*Size,Screen.width*(Size/2.5f));
		                         
		if(UpgradeSystem == UpgradeSys.Simple){
			CostR = new Rect (Screen.width*Size*3.9f,
			                         Screen.height*((InsertPoint.y+Size/3)),
			                         Screen.width*(Size/2),Screen.width*(Size/2));
			CostR1 = new Rect (Screen.width*Size*3.4f,
			                         Screen.height*((InsertPoint.y+Size/3)),
			                         Screen.width*(Size/2),Screen.width*(Size/2));
			
			UpgradeQads[0] =new Rect(Screen.width*(InsertPoint.x +Size),
						Screen.height*InsertPoint.y,
						Screen.width*Size/2,Screen.width*Size);
			UpgradeQads[1] =new Rect(Screen.width*(InsertPoint.x +Size*1.5f),
						Screen.height*InsertPoint.y,
						Screen.width*Size/2,Screen.width*Size);
			UpgradeQads[2] =new Rect(Screen.width*(InsertPoint.x +Size*2f),
						Screen.height*InsertPoint.y,
						Screen.width*Size/2,Screen.width*Size);
		}
		                         
		if(UpgradeSystem == UpgradeSys.Normal)CoinsAfterPrise = new Rect ( Screen.width*(InsertPoint.x+Size/1.8f),
		                            Screen.height*((InsertPoint.y+Size*1.3f)),
		                            Screen.width*(Size/2.5f),Screen.width*(Size /2.5f) );
		if(UpgradeSystem == UpgradeSys.Simple)CoinsAfterPrise = new Rect ( Screen.width*Size*4.5f,
		                            Screen.height*((InsertPoint.y+Size/3)),
		                            Screen.width*(Size/2),Screen.width*(Size /2) );
		                            
	}
	

	public virtual void Update () {
		
	}
	
	public virtual void OnGUI () {
		
		
		
		if(ShowOnMenState == Stat.MenState){
		if(UpgradeSystem == UpgradeSys.Normal){
		// A Normal entry is offered only when it is the next level, for example the level-3 entry
		// when 2 levels are owned.
		if(CoinsHandler.Item[UpgradeItemNo]+1 == UpgrLvlAndMaxLvl.x){
			
			// With a prerequisite, the entry is drawn when that item's owned level is nonzero and
			// at least y. With -1 it is drawn on the level check alone.
			if(PreviousSkillAndLvl.x > -1)PreviousCheck = CoinsHandler.Item[(int)PreviousSkillAndLvl.x];
			if(PreviousSkillAndLvl.x == -1 && UpgrLvlAndMaxLvl.x > CoinsHandler.Item[UpgradeItemNo])UpgradeStats(0);
			if(PreviousCheck != 0 && PreviousCheck >= PreviousSkillAndLvl.y)UpgradeStats(0);
		
		
		}
		// The entry for the final level stays visible as "Max" once it is owned.
		if(CoinsHandler.Item[UpgradeItemNo] == UpgrLvlAndMaxLvl.x && UpgrLvlAndMaxLvl.x == UpgrLvlAndMaxLvl.y)UpgradeStats(1);}
		
		if(UpgradeSystem == UpgradeSys.Simple){
			GUI.DrawTexture(ShowLvlR,Ramka);
			
			// Shows "Max" when the owned level or this entry's level has reached the maximum.
			if(CoinsHandler.Item[UpgradeItemNo] >= UpgrLvlAndMaxLvl.y 
		       ||
		   UpgrLvlAndMaxLvl.x >= UpgrLvlAndMaxLvl.y
		   )
		  GUI.Label(CostR1,"Max",ButtonStyle);
		  else{
		  GUI.Label(CostR1,string.Empty+UpgradeCost,ButtonStyle);
		  GUI.DrawTexture(CostR,CoinPic);
		
		  GUI.DrawTexture(CoinsAfterPrise,UpgradeButton);
		  if(GUI.Button(CoinsAfterPrise,"",EmtyGUI)){
        // When coins are short, the purchase is skipped and a message in the current language is
        // shown.
        if(UpgradeCost<=CoinsHandler.CoinsTotal){
        	CoinsHandler.BuyItem(UpgradeItemNo,UpgradeCost);
			// The cost is the base price times the owned level plus one, as Start sets it: 100
			// after buying level 1 becomes 200, then 300 after level 2.
			UpgradeCost = UpgradeCost / CoinsHandler.Item[UpgradeItemNo] * (CoinsHandler.Item[UpgradeItemNo]+1);
			
        }
        else UMMessageLine.ShowMsg(CoinsHandler.CantBuyUpgradeTextS[UMStats.Lang]);
		}
		}//end of max or not
		  
		  if(UpgradeItemIcon != null)GUI.DrawTexture(PlaceForThis,UpgradeItemIcon);
		  
		  // One pip is drawn for each owned level, up to three.
		  if(CoinsHandler.Item[UpgradeItemNo]>0)GUI.DrawTexture(UpgradeQads[0],UpgradeEachLevel);
		  if(CoinsHandler.Item[UpgradeItemNo]>1)GUI.DrawTexture(UpgradeQads[1],UpgradeEachLevel);
		  if(CoinsHandler.Item[UpgradeItemNo]>2)GUI.DrawTexture(UpgradeQads[2],UpgradeEachLevel);
		  
		  // Clicking the frame shows the upgrade description in the current language.
		  if(GUI.Button(ShowLvlR,"",EmtyGUI))
		    UMMessageLine.ShowMsg(UpgradeText[UMStats.Lang]);
		    }
		}//Stats upgrade
	}
	
	/// <summary>
	/// Mode 0 draws a buyable level with its number and price, and clicking the icon selects this
	/// entry. Mode 1 draws the price slot as "Max". While this entry is selected, UpgradeScr is
	/// called on every OnGUI pass with texts in the current language.
	/// </summary>
	public virtual void UpgradeStats (int Mode) {

	    GUI.DrawTexture(PlaceForThis,Ramka);
		if(Mode==0) GUI.DrawTexture(ShowLvlR,Ramka);
		if(Mode==0)GUI.Label(ShowLvlR,string.Empty+UpgrLvlAndMaxLvl.x);
	    if(UpgradeItemIcon != null)GUI.DrawTexture(PlaceForThis,UpgradeItemIcon);
		
		if(Mode==0){
		GUI.Label(CostR,string.Empty+UpgradeCost);

		GUI.DrawTexture(CoinsAfterPrise,CoinPic);
		if(GUI.Button(PlaceForThis,"",EmtyGUI)){
		ShowUpgrScr = true;
		UpgradeIDS = UpgradeID;
		}
		}
		else GUI.Label(CostR,"Max");
		if(ShowUpgrScr && UpgradeIDS == UpgradeID)CoinsHandler.UpgradeScr(UpgradeText[UMStats.Lang],UpgradeCost,Ramka,ButtonStyle,UpgradeItemNo,BuyText[UMStats.Lang],DotEnText[UMStats.Lang]);

	}

}
