using UnityEngine;

/// <summary>
/// Plays clips by index when Connector.PlaySound is set, and loops optional main menu music on a
/// separate object.
/// </summary>
[System.Serializable()] public class UMSounds : UnityEngine.MonoBehaviour {

	public  AudioClip MainMenMusic;
	private  GameObject MainMenMusicObj;
	public float MainMusicVolume = 1.0f;
	
	private  GameObject ThisObject;

	//SOUNDS

	private  int SoundsTotal = 10;
	private  int SoundsCount;

	public  AudioClip[] GameSounds;

	private  AudioSource[] GameSoundsA;
	
	public UMSounds()
	{
		// The array length fixes the valid sound indices at 0 to 9.
		GameSounds = new AudioClip[SoundsTotal];
	}
	
	//Use this for initialization
	public virtual void Start () 
	{
		SoundsTotal = GameSounds.Length;
		GameSoundsA = new AudioSource[SoundsTotal];
		
		SoundsCount = SoundsTotal-1;
		
		ThisObject = this.gameObject;

		// Counts down from the last slot to 0; an AudioSource is added only for slots that have a
		// clip, so null slots keep no source.
		for(; SoundsCount != -1 ; SoundsCount--) if(GameSounds[SoundsCount] != null)
		{
			GameSoundsA[SoundsCount] = (AudioSource)ThisObject.AddComponent(typeof(AudioSource));
			GameSoundsA[SoundsCount].clip = GameSounds[SoundsCount];
		}
		
		if(MainMenMusic!=null)
		{
			MainMenMusicObj = new GameObject("Main Men Music");
			MainMenMusicObj.AddComponent(typeof(AudioSource));
			((AudioSource)MainMenMusicObj.GetComponent(typeof(AudioSource))).clip = MainMenMusic;
			((AudioSource)MainMenMusicObj.GetComponent(typeof(AudioSource))).loop = true;
			((AudioSource)MainMenMusicObj.GetComponent(typeof(AudioSource))).volume = MainMusicVolume;
			((AudioSource)MainMenMusicObj.GetComponent(typeof(AudioSource))).Play();
		}
	}
	
	//Update is called once per frame
	public virtual void Update () 
	{
		// Zero means no request, so index 0 can never be played this way. The request is cleared
		// after one play.
		if(Connector.PlaySound!=0)
		{
			SoundPlay(Connector.PlaySound);
			Connector.PlaySound = 0;
		}
	}
	
	public virtual void SoundPlay(int Sound)
	{
		// Sound must be a slot of GameSounds that had a clip at Start; otherwise the source is
		// null or the index is out of range.
		GameSoundsA[Sound].Play();
	}


}
