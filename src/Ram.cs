/*
 * Turns fast contact into damage for a vehicle. Five sensor objects cast short forward rays, and
 * when the scaled speed is above 5, each hit is handled by its tag. Monsters take damage that
 * grows with speed and an upgrade multiplier. Obstacles cost the player HP, and destructible
 * objects cost HP and also take the speed-based damage. Two frame counters space out dealing and
 * receiving damage.
 */
using UnityEngine;

[System.Serializable]
public class Ram : MonoBehaviour {

	int NoOfScaners = 5;

public GameObject[] RammingObjects = new GameObject[5];

GameObject[] RammingObjectsS = new GameObject[5];
Transform[] RammingObjectsST = new Transform[5];

public Rigidbody MachineRigid;

int DamageDown;
int DealDamageDown;
float DamageModifer = 1;

int DamShow;

float MachineSpeed;

RaycastHit[] hit = new RaycastHit[5];
Vector3 forward;

public virtual void Start () {
		
		// Both fields then refer to the same array, which needs five assigned entries because
		// indices 0 to 4 are read.
		RammingObjectsS = RammingObjects;
		
		RammingObjectsST[0] = RammingObjectsS[0].transform;
		RammingObjectsST[1] = RammingObjectsS[1].transform;
		RammingObjectsST[2] = RammingObjectsS[2].transform;
		RammingObjectsST[3] = RammingObjectsS[3].transform;
		RammingObjectsST[4] = RammingObjectsS[4].transform;
		
		// Each level of Item[8] from 0 to 5 adds 0.2 to the multiplier; any other value leaves it
		// at 1.
		if(CoinsHandler.Item[8]==0)DamageModifer = 1;
		if(CoinsHandler.Item[8]==1)DamageModifer = 1.2f;
		if(CoinsHandler.Item[8]==2)DamageModifer = 1.4f;
		if(CoinsHandler.Item[8]==3)DamageModifer = 1.6f;
		if(CoinsHandler.Item[8]==4)DamageModifer = 1.8f;
		if(CoinsHandler.Item[8]==5)DamageModifer = 2;

	}
	
	public virtual void Update () {
		
		// Both cooldowns count frames, not seconds.
		if( DamageDown != 0)DamageDown -= 1;
		if( DealDamageDown != 0)DealDamageDown -= 1;
		
		MachineSpeed = MachineRigid.velocity.magnitude;
		MachineSpeed *= 2.2369363f;
		
		if(!(MachineSpeed <= 5)){
		if(DealDamageDown==0){
		// All five rays use the direction of sensor 0, with a length of 0.5.
		forward = RammingObjectsST[0].TransformDirection(Vector3.forward);
			if(Physics.Raycast(RammingObjectsST[0].position, forward, out hit[0], 0.5f)){CheckDam(0);}
			if(Physics.Raycast(RammingObjectsST[1].position, forward, out hit[1], 0.5f)){CheckDam(1);}
			if(Physics.Raycast(RammingObjectsST[2].position, forward, out hit[2], 0.5f)){CheckDam(2);}
			if(Physics.Raycast(RammingObjectsST[3].position, forward, out hit[3], 0.5f)){CheckDam(3);}
			if(Physics.Raycast(RammingObjectsST[4].position, forward, out hit[4], 0.5f)){CheckDam(4);}
		}
		}		
	}
	public virtual void DealDmg(int Sensor){
		// For example, a scaled speed of 12 at upgrade level 2 gives 10 × 12 × 1.4 = 168 damage.
		DamShow = (int)((10 * MachineSpeed) * DamageModifer);
		((Monster)hit[Sensor].collider.gameObject.GetComponent(typeof(Monster))).TakeDamage(DamShow);
		Connector.PlaySound = 9;
		// Blocks all ramming rays for 10 frames, so one impact is not counted on every frame.
		DealDamageDown=10;
		UMMessageLine.ShowMsg("Damage "+DamShow);
	}

	/// <summary>
	/// The cooldown is reset to 50 on every contact, even when no damage is taken, so sustained
	/// contact hurts only once.
	/// </summary>
	public virtual void ResDmg(int Damage){
		if(DamageDown==0){
		UMHar.PlayerHP -= Damage;
		Connector.PlaySound = 7;
		}
		DamageDown = 50;
	}

	public virtual void CheckDam (int Sensor) {
		
		DamShow = (int)((10 * MachineSpeed) * DamageModifer);
			   if(hit[Sensor].collider.tag == "Monster" && DealDamageDown==0)
				   {
				    DealDmg(Sensor);
				    Fireballs.CastBlood(hit[Sensor].transform);
				   }
			   	  // Obstacles cost 5 HP and destructibles cost 15 HP, both limited by the same
			   	  // cooldown.
			   	  if(hit[Sensor].collider.tag == "Obst")ResDmg(5);
			   	  if(hit[Sensor].collider.tag == "Dest"){
			   	  	ResDmg(15);
			   	  	((Destructble)hit[Sensor].collider.gameObject.GetComponent(typeof(Destructble))).TakeDamage(DamShow);

			   	  }

	}
}
