using UnityEngine;

/// <summary>
/// Shows a message in a line at the bottom of the screen for ShowTime seconds.
/// </summary>
[System.Serializable()] public class UMMessageLine : UnityEngine.MonoBehaviour {
	public float ShowTime = 2;
	[System.NonSerialized()] public static  float ShowTimeS = 2;
	
	[System.NonSerialized()] public static  string Msg = "";
	[System.NonSerialized()] public static  float Timer;
	
	public virtual void Awake () 
	{
		ShowTimeS = ShowTime;
	}
	
	public static void ShowMsg(string Text)
	{
		Msg = Text;
		Timer = ShowTimeS;
	}
	
	//Update is called once per frame
	public virtual void Update () 
	{
		if(Timer > 0) Timer -= Time.deltaTime;
	}
	
	public virtual void OnGUI () 
	{
		if(Timer > 0)
		{
			Rect LineR = new Rect(0, Screen.height*0.9f, Screen.width, Screen.height*0.1f);
			
			if(UMStats.SWLO != null) GUI.Label(LineR, Msg, UMStats.SWLO);
			else GUI.Label(LineR, Msg);
		}
	}
}
