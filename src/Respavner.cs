using UnityEngine;

/// <summary>
/// Spawns a monster when its timer has run out and the player is farther than MinDistance, while
/// the shared BasicResMod budget lasts.
/// </summary>
[System.Serializable()] public class Respavner : UnityEngine.MonoBehaviour {
	public string  SetMonsterName = "";
	//VAR
		//INITIAL gameobject
	private GameObject  RespO;
	private Transform RespT;

	private GameObject Cube;
	
		//Instantiated object
	private  GameObject CreatedMonster;
	
		//Player
	private  GameObject PlayerO;
	private  Transform PlayerT;
	
		//distanses
	private  float DistRtoP;
		//Minimal distance that require to unblock respavn point
	public float MinDistance = 10;
		//Spawn timer
	public float Timer ;
	private  float TimerP;
	
		//BOOLS
	private  bool CanResp = false;
	
	
		//PUBLIC : 2 alternative gameobjects to spawn
	public GameObject Monster;
	public GameObject AlternativeMonster;
	private bool SpawnAlternative;
		//Random for spawn both
	private int  Rand;
		//public before when sawnobj2 start spawning
	public bool StartRespAlternAfterQuest;
	public int QuestID;
	public int TargetQuestState;
	public virtual void Start () 
	{
		//searching for child cube
		Cube = transform.GetChild(0).gameObject;
		
		//then delete it
		Destroy(Cube);
		
		TimerP = Timer;
		
		RespO = this.gameObject;
		RespT = RespO.transform;
		//get components of player
		PlayerO = GameObject.FindWithTag("Player");
		// A Player-tagged object must exist when this starts.
		PlayerT = PlayerO.transform;
		
		
		////
		////Decide to use 2 spawns or not
		////
		
		if(AlternativeMonster != null) SpawnAlternative = true;

	}
	
	public virtual void Update () 
	{
		//Resp initialing
		if(TimerP<=0) 
		{
			if(CanResp == false) CanResp = true;
		}
		else TimerP -= 1*Time.deltaTime;
		
		DistRtoP = Vector3.Distance(PlayerT.position, RespT.position);
		
		
		//Respavn
		if(DistRtoP<=MinDistance)
		{
		}
		else
		if( CanResp && BasicResMod.MaxMonsters>0)
		{
			CanResp = false;
			TimerP = Timer;
			// Each spawn uses up one unit of the scene-wide budget, and the budget is never given
			// back.
			BasicResMod.MaxMonsters -= 1;
			
			
			//SPAWNING 2
			if(!SpawnAlternative) Spawn(1);
			if(SpawnAlternative) 
				if(!StartRespAlternAfterQuest)
				{
					Rand = Random.Range(0,100);
					
					// Rand above 50 covers 51 to 99, so the main monster comes 49 times in 100 and
					// the alternative 51 times.
					if(Rand>50) Spawn(1); else Spawn(2);
				}
				else
				{
					// Until the quest reaches TargetQuestState only the main monster spawns.
					if(UMQuests.CheckQuest(QuestID)>=TargetQuestState)
					{
						Rand = Random.Range(0,100);
						
						if(Rand>50) Spawn(1); else Spawn(2);
					}
					else Spawn(1);
				}
		}
		
	}
	
	public virtual void Spawn(int MonsterR)
	{
		if(MonsterR == 1) CreatedMonster = (GameObject)Instantiate(this.Monster,  RespT.position, RespT.rotation);
		if(MonsterR == 2) CreatedMonster = (GameObject)Instantiate(AlternativeMonster,  RespT.position, RespT.rotation);
		
		if(!string.IsNullOrEmpty(SetMonsterName)) CreatedMonster.name = SetMonsterName;
		
	}

}
