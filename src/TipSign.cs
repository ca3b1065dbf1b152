using UnityEngine;

[System.Serializable()] public class TipSign : UnityEngine.MonoBehaviour {
//Turn on if u want your tip sign to rotate
	public bool Rotating = true;
	
	private Transform ThisTranform;
	
	public virtual void Start () 
	{
		ThisTranform = this.transform;
	}
	
	public virtual void Update () 
	{
		// Turns at 30 degrees per second whatever the frame rate.
		if(Rotating)	ThisTranform.Rotate(0, 30*Time.deltaTime ,0);
		
	}
	
	

}
