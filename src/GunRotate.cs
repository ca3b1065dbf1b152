/*
 * Runs a gun with two weapons; the quest value read at Start picks which one. Each weapon has its
 * own muzzle object, range, damage, reload time and magazine size. OnGUI draws turn and fire
 * buttons, and Q and E also turn the gun. Shoot only spends a bullet, starts the reload, shows the
 * muzzle and sets a flag. The next Update then raycasts from that muzzle and damages a Monster it
 * hits. With an empty magazine, the fire button instead calls CoinsHandler.SellItem(9) and refills
 * the magazine.
 */
using UnityEngine;

[System.Serializable]
public class GunRotate : MonoBehaviour {
	
[System.NonSerialized]
public static bool UsingFireButton = true;

float Reload;

/// <summary>
/// Set by Shoot and cleared by the next Update, so each shot raycasts exactly once.
/// </summary>
bool PewPewA = false;
bool PewPew20 = false;

RaycastHit hit;
Vector3 forward;

GameObject Gun;
Transform GunT;


public Texture2D ShootingButton;

public Texture2D LArrow;
public Texture2D RArrow;

public Texture2D BulletT;

Rect LArrowR;
Rect RArrowR;
Rect ShootingButtonRect;
Rect BulletsCurrAndTotal;

int BulletsTotal;
int BulletsCurr;

[System.NonSerialized]
public static GUIStyle EmtyGUI;

GameObject gun20M;
Transform gun20MT;
GameObject gunAM;
Transform gunAMT;

int UsingWeapon;

/// <summary>
/// Both named objects must be active when Awake runs, because Find only returns active objects and
/// they are disabled here.
/// </summary>
public virtual void Awake(){
gun20M = GameObject.Find("FlashLingt_20");
gun20MT = gun20M.transform;


gunAM = GameObject.Find("FlashLingt");
gunAMT = gunAM.transform;

gun20M.SetActive(false);
gunAM.SetActive(false);
}

public virtual void Start () {
	
// Only the values 1 and 2 set a magazine size; any other value leaves BulletsTotal and BulletsCurr
// at 0.
UsingWeapon = UMQuests.CheckQuest(2);
	
Gun = gameObject;
GunT = Gun.transform;
	
EmtyGUI = UMStats.EGUI;

// Positions are fractions of the screen. Both sides are scaled by width, so the buttons stay
// square.
ShootingButtonRect = new Rect(Screen.width - Screen.width * 0.1f,Screen.height*0.5f,Screen.width*0.1f,Screen.width*0.1f);

LArrowR = new Rect(Screen.width - (Screen.width * 0.25f),Screen.height*0.7f,Screen.width*0.1f,Screen.width*0.1f);
RArrowR = new Rect(Screen.width - Screen.width*0.1f,Screen.height*0.7f,Screen.width*0.1f,Screen.width*0.1f);

BulletsCurrAndTotal = new Rect(Screen.width - Screen.width*0.1f,Screen.height*0.6f,Screen.width*0.1f,Screen.width*0.05f);

// The magazine grows with Item[6]: at level 2, weapon 2 holds 30 and weapon 1 holds 9.
if(UsingWeapon == 2)BulletsTotal = 10+10*CoinsHandler.Item[6];
if(UsingWeapon == 1)BulletsTotal = 3+3*CoinsHandler.Item[6];

BulletsCurr = BulletsTotal;

	}
	
	public virtual void Update () {
		
		// Reload counts down in seconds. The muzzle object stays visible until it runs out, 0.3 s
		// for weapon 2 and 1 s for weapon 1.
		if(Reload>0)Reload -= 1 * Time.deltaTime;
		else {
			if(UsingWeapon == 2)gunAM.SetActive(false);
			if(UsingWeapon == 1)gun20M.SetActive(false);
		}
		
		if(Input.GetKey("q"))TurnGun(1);
		if(Input.GetKey("e"))TurnGun(2);
		
		if(PewPewA==true){
		forward = gunAMT.TransformDirection(Vector3.forward);
			  if (Physics.Raycast(gunAMT.position, forward, out hit, 50))
			   {
				  if(hit.collider.tag == "Monster")
				   {
				    DealDmg(20);
				    Fireballs.CastBlood(hit.transform);
				   }
			  		} 
		PewPewA = false;
		}
		
		
		if(PewPew20==true){
		forward = gun20MT.TransformDirection(Vector3.forward);
			  if (Physics.Raycast(gun20MT.position, forward, out hit, 100))
			   {
				  if(hit.collider.tag == "Monster")
				   {
				    DealDmg(100);
				    Fireballs.CastBlood(hit.transform);
				   }
			   }
		
		PewPew20 = false;
		}
		
	}
	/// <summary>
	/// Turns at 20 degrees per second and keeps the yaw within about ±30 degrees. Mode 1 turns
	/// negatively and stops once the yaw wraps down to 330. Mode 2 stops at 30.
	/// </summary>
	public virtual void TurnGun (int Mode) {
		if(Mode==1)if(!(GunT.localEulerAngles.y<=180)){if(!(GunT.localEulerAngles.y<=330))GunT.Rotate(Vector3.up * -20 * Time.deltaTime);}
					else GunT.Rotate(Vector3.up * -20 * Time.deltaTime);
		if(Mode==2)if(!(GunT.localEulerAngles.y>=180)){if(!(GunT.localEulerAngles.y>=30))GunT.Rotate(Vector3.up * 20 * Time.deltaTime);}
			 		else GunT.Rotate(Vector3.up * 20 * Time.deltaTime);
			 		
	}
	
	public virtual void OnGUI () {
		
		if(UMStats.Paused == false && UMStats.CustomPause == false && UsingFireButton){
		GUI.DrawTexture(LArrowR,LArrow);
		GUI.DrawTexture(RArrowR,RArrow);
	
		// RepeatButton reports true on every OnGUI pass while held, so turning and shooting
		// repeat; Shoot's reload check limits the fire rate.
		if(GUI.RepeatButton(LArrowR,"",EmtyGUI))TurnGun(1);
		if(GUI.RepeatButton(RArrowR,"",EmtyGUI))TurnGun(2);
		
		if(BulletsCurr != 0)
		{GUI.DrawTexture(ShootingButtonRect,ShootingButton);
		// The mode is read from the quest again here, not taken from UsingWeapon.
		if(GUI.RepeatButton(ShootingButtonRect,"",EmtyGUI)) Shoot(UMQuests.CheckQuest(2));}
		else if(CoinsHandler.Item[9]>0){
			GUI.DrawTexture(ShootingButtonRect,BulletT);
			if(GUI.RepeatButton(ShootingButtonRect,"",EmtyGUI)) {
				CoinsHandler.SellItem(9);
				BulletsCurr = BulletsTotal;
			}
		}
		
		if(BulletsCurr != 0)GUI.Label(BulletsCurrAndTotal,BulletsCurr+"/"+BulletsTotal);
		}
	}
	
	public virtual void Shoot (int Mode) {
	
	// Weapon 2 fires every 0.3 s for 20 damage at up to 50 units. Weapon 1 fires every 1 s for 100
	// damage at up to 100 units.
	if(!(Reload>0) && BulletsCurr>0)
	{
		Connector.PlaySound = 8;
		BulletsCurr--;
		if(Mode == 2){
		Reload = 0.3f;
		gunAM.SetActive(true);
		PewPewA = true;
		}
		if(Mode == 1){
		Reload = 1;
		
		gun20M.SetActive(true);
		PewPew20 = true;
		}
	}
	}
	 
	/// <summary>
	/// Reads the shared hit field, so it is only meaningful right after Update's raycast has hit a
	/// Monster-tagged collider.
	/// </summary>
	public virtual void DealDmg (int Damage) {
		((Monster)hit.collider.gameObject.GetComponent(typeof(Monster))).TakeDamage(Damage);
	}

}
