/*
 * Runs a creature's behaviour each frame through Unity's MonoBehaviour callbacks. Start caches
 * components, adds damage sound sources, builds a child scan object at head height and picks a
 * patrol mode from the waypoint. Update refreshes the distance to the Player-tagged object, counts
 * down the attack recharge and alarm timers, then runs peaceful or aggressive logic, the view
 * sweep and obstacle checks, and finally moves the controller at curSpeed. TakeDamage, StartAlarm
 * and StartAttack set the shared AttackPhase, AtkRe and AlarmTimer values that Update reads on
 * later frames. Every Animator write goes through AnimSet, which does nothing when no Animator is
 * present.
 */
using UnityEngine;
using System;

public class Monster : MonoBehaviour
{
	public float AlarmRange=10;
	public float AttackRange=5.5f;
	public float MonsterSpeed=4;
	float curSpeed;
	float ZombieSpeed=1.5f;
	public float MonsterHP = 100;
	bool IsDead;
	bool Counted;
	public bool Immortal;
	public float MonsterDamage = 20;
	public int MonsterID;
	public int ExpForKill;
	public bool ReturningToStartPlace;
	public bool Agressive;
	/// <summary>
	/// Reset to 5 seconds by StartAlarm and TakeDamage; it only ticks once the recharge has
	/// finished, and at zero AttackPhase drops back to 0.
	/// </summary>
	float AlarmTimer;
	public bool TotallyPeaceful;
	
	public bool AttackOnRaycast;
	public bool UsingFieldOfView;
	/// <summary>
	/// Sweep direction and the steps left in it, at 2 degrees per frame. With FieldOfView 70 the
	/// first sweep is 35 steps (70 degrees) one way, then 70 steps (140 degrees) each way, so the
	/// ray swings between +70 and -70 degrees of the starting heading.
	/// </summary>
	bool ScanPPong=true;
	int ScanAngle;
	public int FieldOfView = 70;
	RaycastHit hit;
	
	public bool Zombie;
	public bool DoingSomething;
	
	public bool WaypointPatrol;
	public bool Walking;
	bool FolPlayer;
	public GameObject WaypointO;
	Transform WaypointT;
	bool AdvansedWaypointPatrol;
	GameObject CurrentWaypointO;
	Transform CurrentWaypointT;
	GameObject ScanO;
	Transform ScanT;
	
	bool TalkingWithPlayer;
	
	public AudioClip[] DamageSound = new AudioClip[2];
	
	[System.NonSerialized]
	public AudioSource[] DS=new AudioSource[2];
	int RandomSound;
	AudioSource ZombieRoar;
	
	GameObject PlayerObj;
	Transform PlayerObjT;
	Vector3 PlayerObjP;
	CharacterController controller;
	Animator animator;
	GameObject MonsterObj;
	Transform MonsterObjT;
	Vector3 MonsterObjP;
	Vector3 MonsterStartPlace;
	float DistToStartPlace;
	float TakeDamageCoolong;
	/// <summary>
	/// Starts large so nothing is in range before PlayerInit(2) has measured a real distance.
	/// </summary>
	float Dist=10000;
	float WayDist=10000;
	/// <summary>
	/// Two-point patrol uses 1 to the waypoint, 3 waiting there, 2 back to the start place and 4
	/// waiting there. Chained waypoints use 10 to walk and 11 to wait.
	/// </summary>
	int PatrolState;
	
	GameObject[] AdvWay;
	GameObject ClosestAdvWay;
	
	Vector3 forward;
	Vector3 ScanForward;
	
	/// <summary>
	/// True only once AtkRe has counted down to zero.
	/// </summary>
	bool NotBusy=true;
	/// <summary>
	/// Set when the forward ray meets an object with this monster's own tag; the monster then turns
	/// in place instead of stopping.
	/// </summary>
	bool StepSide;
	
	
	public float AttackRecharge=2;
	float AtkRe;
	/// <summary>
	/// Pause in seconds at each patrol stop.
	/// </summary>
	float MonsterChill=2;
	float StandingStill;
	
	/// <summary>
	/// 0 means idle or patrolling, 1 means alarmed and chasing.
	/// </summary>
	int AttackPhase;

	public virtual void Start () {
		AttackPhase=0;
		Counted = false;
		MonsterObj = gameObject;
		MonsterObjT = MonsterObj.transform;
		animator = (Animator)MonsterObj.GetComponent(typeof(Animator));
		MonsterStartPlace = MonsterObjT.position;
		
		//If monster have controller...
		if(MonsterObj.GetComponent(typeof(CharacterController))!=null)
			controller = (CharacterController)MonsterObj.GetComponent(typeof(CharacterController));
		
		//Add first sound of damage into memory...
		if(DamageSound[0]!=null)
		{
			DS[0]= (AudioSource)MonsterObj.AddComponent(typeof(AudioSource));
			DS[0].clip = DamageSound[0];
		}
		
		//Add second sound of damage into memory...
		if(DamageSound[1]!=null)
		{
			DS[1]= (AudioSource)MonsterObj.AddComponent(typeof(AudioSource));
			DS[1].clip = DamageSound[1];
		}
			
		// Half width, so the first sweep starts from the centre of the view.
		ScanAngle = FieldOfView/2;
		// The monster starts busy for AttackRecharge seconds, so it neither patrols nor attacks
		// until that time has passed.
		AtkRe = AttackRecharge;
		AnimSet("Agro",Agressive);
		
		if(Zombie==true)
			ZombieInit();
		
		AnimSet("Attack",false);
		
		// We are creating empty GameObject for FieldOfView and place him at head of monster...
		ScanO = new GameObject("ScanObject");
		// Parented to the monster at 1.135 units above its pivot, so the ray origin follows it and
		// turns with it.
		ScanO.transform.position = new Vector3(MonsterObjT.position.x,MonsterObjT.position.y+1.135f,MonsterObjT.position.z);
		ScanO.transform.rotation = MonsterObjT.rotation;
		ScanT = ScanO.transform;
		ScanO.transform.parent = MonsterObjT;
		
		// If dont have a waypoint and we need it - we are looking for closest one...
		if(WaypointO==null&&WaypointPatrol==true)
			FindClosestWayPoint();
		
		if(WaypointO==null)
		{
			if(WaypointPatrol==true)
			{
				WaypointPatrol=false;
				Debug.Log("Can't patrol, don't have a waypoint.");
			}
			AdvansedWaypointPatrol=false;
		}
		else
		{
			// A waypoint tagged AdvansedWaypoint switches to chained patrol. WaypointPatrol is
			// cleared so that the two-point routine does not also run.
			if(WaypointO.tag=="AdvansedWaypoint")
				AdvansedWaypointPatrol=true;
			WaypointT = WaypointO.transform;
			if(AdvansedWaypointPatrol==false)
				PatrolState = 1;
			else
			{
				WaypointPatrol=false;
				PatrolState = 10;
				CurrentWaypointO = WaypointO;
				CurrentWaypointT = WaypointT;
			}
		}
	}

	/// <summary>
	/// Per frame while alive: refresh distances, count down timers, run peaceful or aggressive
	/// logic, sweep the view cone, avoid obstacles, then move. Any HP at or below zero goes to
	/// Death instead, once.
	/// </summary>
	public virtual void Update () {
		if(!IsDead&&MonsterHP>0)
		{
			// The first frame only looks for the player. MonsterObjP, PlayerObjP and Dist are
			// refreshed only on the branch where a player is already known.
			if(PlayerObj==null)
				PlayerInit(1);
			else
				PlayerInit(2);
			
			forward = MonsterObjT.TransformDirection (Vector3.forward);
			
			DistToStartPlace = Vector3.Distance(MonsterStartPlace,MonsterObjP);
			
			//Minus all rechargeble values...
			if(TakeDamageCoolong>0)
				TakeDamageCoolong -=1*Time.deltaTime;
			else
				AnimSet("TakeDamage",false);
			
			// While AtkRe is positive the monster is busy, and AlarmTimer pauses until AtkRe
			// reaches zero.
			if(AtkRe>0)
			{
				AtkRe -=1*Time.deltaTime;
				NotBusy=false;
			}
			else
			{
				NotBusy=true;
				if(AlarmTimer > 0)
					AlarmTimer -=1*Time.deltaTime;
				else
					AttackPhase=0;
			}
			
			//Start of peaceful mode...
			if(Agressive==false)
			{
				// A peaceful monster faces a nearby player unless it is following or busy. It
				// follows only while Connector.CahrCont is enabled.
				if(FolPlayer==false&&DoingSomething==false)
					LookAtPlayer();
				
				if(DoingSomething==true)
					curSpeed = 0;
				else
					if(FolPlayer==true)
						if(Connector.CahrCont.enabled==true)
							MovingToPlayer();
						else
							curSpeed = 0;
			}
			//End of peaceful mode...
			
			//Start of agresive mode...
			if(Agressive==true)
			{
				if(AttackPhase==1)
				{
					if(NotBusy==true)
					{
						// With AttackRange 5.5 it closes in while Dist > 2.75 and starts a swing
						// once Dist <= 4.4.
						if(Dist>AttackRange*0.5f)
							MovingToPlayer();
						if(AttackOnRaycast==false)
						{
							if(Dist<=AttackRange*0.8f)
								StartAttack();
						}
						else
						{
							// In raycast mode the swing starts only when the head ray along the
							// facing direction hits a Player collider within 4.4 units.
							if(Physics.Raycast(ScanT.position,forward,out hit,AttackRange*0.8f))
							{
								if(hit.collider.tag=="Player")
									StartAttack();
							}
						}
					}
				}
				
				// Damage lands halfway through the recharge. StartAttack sets AtkRe to
				// AttackRecharge, so with 2 s the hit comes once AtkRe falls below 1 s. Clearing
				// Attack first means one hit per swing. Range mode re-checks Dist <= AttackRange
				// at that moment, while raycast mode hits at any distance.
				if(AtkRe<AttackRecharge/2&&NotBusy==false&&animator!=null&&animator.GetBool("Attack")==true)
				{
					if(Zombie==true)
						ZombieRoar.Play();
					AnimSet("Attack",false);
					//Hit player in range...
					if(Dist<=AttackRange&&AttackOnRaycast==false)
						PlayerObj.SendMessage("TakeDamage",MonsterDamage);
					
					//Hit player on angrle...
					if(AttackOnRaycast==true)
						PlayerObj.SendMessage("TakeDamage",MonsterDamage);
				}
				
				// When the alarm has lapsed, the monster stands still or walks back until it is
				// within 2 units of its start place.
				if(AttackPhase==0)
				{
					if(WaypointPatrol==false&&AdvansedWaypointPatrol==false)
					{
						
						if(ReturningToStartPlace==false)
							curSpeed = 0;
						
						if(ReturningToStartPlace==true&&DistToStartPlace>2)
						{
							curSpeed = MonsterSpeed;
							MonsterObjT.LookAt(new Vector3(MonsterStartPlace.x,MonsterObjP.y,MonsterStartPlace.z));
						}
					}
					
					// Chained patrol without a target searches again.
					if(AdvansedWaypointPatrol==true&&CurrentWaypointO==null)
						FindClosestWayPoint();
				}
			}
			//End of agresive mode...
			
			//Start of field of view mode...
			if(UsingFieldOfView==true&&AttackPhase==0)
			{
				// Each frame turns the scan object 2 degrees and counts one step off the current
				// sweep, then reverses at zero.
				if(ScanPPong==true)
				{
					ScanT.Rotate(Vector3.up, 2);
					if(ScanAngle!=0)
						ScanAngle--;
					if(ScanAngle==0)
					{
						ScanAngle = FieldOfView;
						ScanPPong = false;
					}
				}
				else
				{
					ScanT.Rotate(Vector3.up, -2);
					if(ScanAngle!=0)
						ScanAngle--;
					if(ScanAngle==0)
					{
						ScanAngle = FieldOfView;
						ScanPPong = true;
					}
				}	
				
				ScanForward = ScanT.TransformDirection (Vector3.forward);
				
				// Any monster that sees the player records it, but only aggressive ones raise the
				// alarm.
				if(Physics.Raycast(ScanT.position,ScanForward,out hit,AlarmRange))
				{
					if(hit.collider.tag=="Player")
					{
						PlayerObj = hit.collider.gameObject;
						PlayerObjT = PlayerObj.transform;
						if(Agressive==true)
							StartAlarm(1);
					}
				}
			}
			//End of field of view mode...
			
			if(Dist<AlarmRange)
			{
				// Proximity raises the alarm only when no view cone is used. A monster that is
				// already alarmed gets AlarmTimer refreshed through mode 2, which keeps the chase
				// going.
				if(AttackPhase==0)
				{
					if(UsingFieldOfView==false)
						StartAlarm(1);
				}
				else
					StartAlarm(2);
			}
			
			// A 3-unit ray checks for blockers ahead. It stops the monster for about 1.1 s (1 /
			// 0.9), sends OpCl to OpenDoor objects and starts stepping aside for same-tag
			// monsters.
			if(Physics.Raycast(ScanT.position,forward,out hit,3))
			{
				StandingStill = 1;
				if(hit.collider.tag=="OpenDoor")
					hit.collider.SendMessage("OpCl");
				if(hit.collider.tag==MonsterObj.tag)
				{
					StepSide = true;
					StandingStill = 1;
				}
			}
			
			//Start of standart mode...
			if(TalkingWithPlayer==false&&NotBusy==true&&AttackPhase==0&&StepSide==false)
			{
				// Patrol runs only when the monster is idle, not busy and not stepping aside.
				if(WaypointPatrol==true)
					TwoPointsPatrol();
				
				if(AdvansedWaypointPatrol==true)
					WaypointPatroling();
				
				if(WaypointPatrol==false&&AdvansedWaypointPatrol==false)
				{
					if(ReturningToStartPlace==true&&DistToStartPlace<2)
						curSpeed = 0;
					
					if(ReturningToStartPlace==false)
						curSpeed = 0;
				}
			}
			//End of standart mode...
			
			if(StandingStill>0)
			{
				// StandingStill decays at 0.9 per second, so 1 lasts about 1.1 s and the 2 set by
				// StartAlarm about 2.2 s. While StepSide is set the monster turns 10 degrees per
				// second instead of stopping.
				StandingStill -= 0.9f*Time.deltaTime;
				if(StepSide==false)
					curSpeed = 0;
				else
					MonsterObjT.Rotate(Vector3.up,10*Time.deltaTime);
			}
			else
				if(StepSide==true)
				StepSide=false;
			
			if(Walking==true)
			{
				if(Zombie==false)
				{
					// The walk animation plays only between zero and 70% of full speed. A Walking
					// patrol halves speed (4 to 2), which falls in that band, but full speed does
					// not.
					if(curSpeed>0&&curSpeed<MonsterSpeed*0.7f)
						AnimSet("Walk",true);
					else
						AnimSet("Walk",false);
				}
				else
				{
					if(curSpeed>0&&curSpeed<ZombieSpeed*0.7f)
						AnimSet("Walk",true);
					else
						AnimSet("Walk",false);
				}
			}
			
			AnimSet("Speed",curSpeed);
			// SimpleMove takes a world-space velocity and applies gravity. It uses the facing
			// captured at the top of Update, so LookAt turns made later in this frame affect
			// movement on the next frame.
			if(controller!=null)
				controller.SimpleMove(forward * curSpeed);
		}
		else if(!IsDead)
			Death();
	}
	
	public virtual void TakeDamage(float TakenDamage)
	{
		// Range(0,10) on ints yields 0 to 9: 6 to 9 plays the first sound (40%) and 0 to 5 the
		// second (60%).
		RandomSound = UnityEngine.Random.Range(0,10);
		if(RandomSound>5)
		{
			if(DS[0]!=null)
				DS[0].Play();
		}
		else
		{
			if(DS[1]!=null)
				DS[1].Play();
		}
		
		//Check immoratality...
		if(Immortal==false)
			MonsterHP -= TakenDamage;
		else
		{
			// Immortal monsters floor at 1 HP and so never reach Death; for example, HP 10 taking
			// 25 becomes 1.
			if(MonsterHP-TakenDamage>0)
				MonsterHP -= TakenDamage;
			else
				MonsterHP = 1;
		}
		
		// Nothing in this class sets Agressive back to false, so one hit makes a non-peaceful
		// monster hostile for good.
		if(TotallyPeaceful==false)
		{
			Agressive = true;
			AnimSet("Agro",Agressive);
			if(AttackPhase==0)
				StartAlarm(1);
		}
		
		AnimSet("TakeDamage",true);
		AnimSet("HP",MonsterHP);
		
		TakeDamageCoolong = 1;
		AlarmTimer = 5;
	}
	
	/// <summary>
	/// Called once when HP reaches zero: gives back a unit of the spawn budget and grants the
	/// experience for the kill.
	/// </summary>
	public virtual void Death()
	{
		BasicResMod.MaxMonsters++;
		
		AnimSet("TakeDamage",false);
		AnimSet("Speed",0f);
		// Disabling the collider stops the body from blocking. IsDead makes later Updates skip
		// everything.
		if(controller!=null)
			controller.GetComponent<Collider>().enabled = false;
		IsDead = true;
		UMHar.CurrentExp += ExpForKill;
	}
	
	/// <summary>
	/// Only the target changes here. PatrolState is left alone, so the monster leaves once its
	/// current pause ends.
	/// </summary>
	public virtual void FindNextWaypoint(GameObject WayP)
	{
		CurrentWaypointO = WayP;
		CurrentWaypointT = CurrentWaypointO.transform;
	}
	
	public virtual void FindClosestWayPoint()
	{
		// Takes the nearest AdvansedWaypoint by linear scan, keeping the earlier one on ties. If
		// none exist, nothing changes.
		AdvWay = GameObject.FindGameObjectsWithTag("AdvansedWaypoint");
		
		if(AdvWay.Length > 0)
		{
			ClosestAdvWay = AdvWay[0];
			for(int i= 1;i<AdvWay.Length;i++)
				if(Vector3.Distance(AdvWay[i].transform.position,MonsterObjT.position)<Vector3.Distance(ClosestAdvWay.transform.position,MonsterObjT.position))
					ClosestAdvWay = AdvWay[i];

			CurrentWaypointO = ClosestAdvWay;
			CurrentWaypointT = CurrentWaypointO.transform;
			
			if(WaypointO==null)
			WaypointO=CurrentWaypointO;

			AnimSet("Attack",false);
			
			AdvansedWaypointPatrol=true;
		}
	}
	
	public virtual void MonsterCheck()
	{
		// Counted limits MonsterRev to one increment per dead monster, while MonsterKilled grows
		// on every call made after death.
		if(IsDead)
		{
			if(!Counted)
			{
				Counted = true;
				Connector.MonsterRev +=1;
			}
			Connector.MonsterKilled +=1;
		}
	}
	
	public virtual float MonsterHPCheck()
	{
		return MonsterHP;
	}
	
	/// <summary>
	/// Only mode 1 is answered; any other mode returns 0.
	/// </summary>
	public virtual int GetStat(int Mode)
	{
		if(Mode==1)
			if(FolPlayer==true)
				return 1;
		return 0;
	}
	
	/// <summary>
	/// Mode 1 starts following and mode 3 starts the idle activity; other modes are ignored.
	/// </summary>
	public virtual void SetStat(int Mode)
	{
		if(Mode==1)
			FolPlayer=true;
		if(Mode==3)
			DoingSomething=true;
	}
	
	public virtual void FollowPlayer(bool FP)
	{
		FolPlayer=FP;
	}
	
	public virtual void ZombieInit()
	{
		AnimSet("Zombie",Zombie);
		AnimSet("EatingOnFloor",DoingSomething);
		// Takes the roar from an AudioSource on this object; the roar plays whenever a zombie's
		// attack lands.
		ZombieRoar = (AudioSource)MonsterObj.GetComponent(typeof(AudioSource));
	}
	
	public virtual void PlayerInit(int ModeP)
	{
		// Mode 1 finds the player by tag, and mode 2 refreshes positions and distance.
		if(ModeP==1)
		{
			PlayerObj = GameObject.FindWithTag("Player");
			if(PlayerObj!=null)
				PlayerObjT = PlayerObj.transform;
		}
		
		if(ModeP==2)
		{
			PlayerObjP = PlayerObjT.position;
			MonsterObjP = MonsterObjT.position;
			Dist = Vector3.Distance(PlayerObjP,MonsterObjP);
		}
	}
	
	/// <summary>
	/// All three overloads do nothing without an Animator.
	/// </summary>
	public virtual void AnimSet(string Name,int Val)
	{
		if(animator!=null)
			animator.SetInteger(Name,Val);
	}
	
	public virtual void AnimSet(string Name,bool Val)
	{
		if(animator!=null)
			animator.SetBool(Name,Val);
	}
	
	public virtual void AnimSet(string Name,float Val)
	{
		if(animator!=null)
			animator.SetFloat(Name,Val);
	}
	
	public virtual void StartAlarm(int ModeA)
	{
		// Mode 1 wakes the monster: it stops eating, stands about 2.2 s, and AtkRe 2 delays the
		// first chase. Every mode resets AlarmTimer.
		if(ModeA==1)
		{
			if(DoingSomething==true)
			{
				DoingSomething = false;
				StandingStill = 2;
				AnimSet("EatingOnFloor",DoingSomething);
			}
			AttackPhase=1;
			AtkRe = 2;
		}
		AlarmTimer = 5;
	}
	
	public virtual void StartAttack()
	{
		curSpeed = 0;
		// The check stops a new call from restarting the recharge mid-swing.
		if(animator==null||!animator.GetBool("Attack"))
		{
			AtkRe = AttackRecharge;
			AnimSet("Attack",true);
		}
	}
	
	public virtual void WaypointPatroling()
	{
		WayDist = Vector3.Distance(CurrentWaypointT.position,MonsterObjP);
		
		// After the 2 s pause in state 11, the walk resumes toward whatever CurrentWaypoint now
		// holds.
		if(MonsterChill>0)
			MonsterChill -=1*Time.deltaTime;
		else
			if(PatrolState==11)
				PatrolState=10;

		if(PatrolState==10)
			if(WayDist>1)
			{
				if(StepSide==false)
					MonsterObjT.LookAt(new Vector3(CurrentWaypointT.position.x,MonsterObjP.y,CurrentWaypointT.position.z));
				if(Zombie==false)
					curSpeed = MonsterSpeed;
				else
					curSpeed = ZombieSpeed;
				if(Walking==true)
					curSpeed /=2;
			}
			else
			{
				PatrolState=11;
				MonsterChill = 2;
				curSpeed=0;
				((AdvansedWaypoint)CurrentWaypointO.GetComponent(typeof(AdvansedWaypoint))).WID(MonsterObj);
			}
	}
	
	public virtual void TwoPointsPatrol()
	{
		// The monster moves back and forth between the waypoint and the start place, with a 2-unit
		// arrival tolerance and a 2 s pause at each end.
		WayDist = Vector3.Distance(WaypointT.position,MonsterObjP);
		
		if(MonsterChill>0)
			MonsterChill -=1*Time.deltaTime;
		else
		{
			if(PatrolState==3)
				PatrolState = 2;
			if(PatrolState==4)
				PatrolState = 1;
		}
		
		if(PatrolState==1)
			if(WayDist>2)
			{
				if(Zombie==false)
					curSpeed = MonsterSpeed;
				else
					curSpeed = ZombieSpeed;
				MonsterObjT.LookAt(new Vector3(WaypointT.position.x,MonsterObjP.y,WaypointT.position.z));
			}
			else
			{
				curSpeed=0;
				MonsterChill = 2;
				PatrolState = 3;
			}
		
		if(PatrolState==2)
			if(DistToStartPlace>2)
			{
				if(Zombie==false)
					curSpeed = MonsterSpeed;
				else
					curSpeed = ZombieSpeed;
				if(StepSide==false)
					MonsterObjT.LookAt(new Vector3(MonsterStartPlace.x,MonsterObjP.y,MonsterStartPlace.z));
			}
			else
			{
				curSpeed=0;
				MonsterChill = 2;
				PatrolState = 4;
			}
	}
	
	public virtual void LookAtPlayer()
	{
		// Stops and faces within 4 units. Within 5, AtkRe is held at 5 every frame, so the monster
		// stays busy and does not patrol while the player lingers.
		if(Dist<4)
		{
			MonsterObjT.LookAt(new Vector3(PlayerObjP.x,MonsterObjP.y,PlayerObjP.z));
			curSpeed = 0;
		}
		
		if(Dist<5)
			AtkRe = 5;
	}
	
	public virtual void MovingToPlayer()
	{
		MonsterObjT.LookAt(new Vector3(PlayerObjP.x,MonsterObjP.y,PlayerObjP.z));
		// Speed is set only beyond AttackRange. Between half range and full range, curSpeed keeps
		// whatever it held before.
		if(Dist>AttackRange&&NotBusy==true)
			if(Zombie==false)
				curSpeed = MonsterSpeed;
			else
				curSpeed = ZombieSpeed;
	}
}
