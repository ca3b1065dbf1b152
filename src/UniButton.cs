using UnityEngine;

/// <summary>
/// A menu button: drawn while Stat.MenState equals ShowOnMenState; a click sets Stat.MenState to
/// SetMenState and, when SetAP1 is not 0, Stat.AP1 to SetAP1. Hidden by deactivating its object.
/// </summary>
[System.Serializable()] public class UniButton : UnityEngine.MonoBehaviour {
	public int ShowOnMenState;
	public int SetMenState;
	public int SetAP1;
	
	public string Text = "";
	
	// Screen fractions.
	public Vector2 InsertPoint;
	public Vector2 Size;
	
	public Texture2D ButtonPic;
	public GUIStyle Style;
	
	private  string Val = "";
	
	public virtual void OnGUI () 
	{
		if(Stat.MenState == ShowOnMenState)
		{
			Rect PlaceForThis = new Rect(Screen.width*InsertPoint.x, Screen.height*InsertPoint.y, Screen.width*Size.x, Screen.height*Size.y);
			
			if(ButtonPic != null) GUI.DrawTexture(PlaceForThis, ButtonPic);
			
			if(GUI.Button(PlaceForThis, Text + Val, Style))
			{
				Stat.MenState = SetMenState;
				if(SetAP1 != 0) Stat.AP1 = SetAP1;
			}
		}
	}
	
	/// <summary>
	/// Shows "a/b" after the button's text.
	/// </summary>
	public virtual void ShowVal (int a, int b) 
	{
		Val = " " + a + "/" + b;
	}
}
