/*
 * Shows one shared sign object above a point for a short time. The first controller's Start clones
 * the prefab into a static slot. ShowSign moves it 2 units up and sets Timer, which Update counts
 * down per frame before it hides the sign.
 */
using UnityEngine;

[System.Serializable()] public class SignsController : UnityEngine.MonoBehaviour {
	
	//STATIC VARIABLES
	public GameObject SignObject;
	
	[System.NonSerialized()] public static  GameObject SignObjectS;
	
	[System.NonSerialized()] public static  int Timer;
		
	//Use this for initialization
	public virtual void Start () 
	{
		if(SignObjectS == null) SignObjectS = (GameObject)Instantiate(SignObject, Vector3.zero, Quaternion.identity);
		SignObjectS.SetActive(false);
	}
	

	
	//LIVE 
 	public virtual void Update ()
 	{
 		/// 
 		/// SIGN 
 		/// 
 		
 		//DELETE IF TIMER UP
 		
 		if(Timer!=0) Timer--;
 		
 		else if(SignObjectS.activeInHierarchy) HideSign();
	}
	
	public static void ShowSign(Vector3 Location)
	{
		SignObjectS.SetActive(true);
		
		Timer = 10;
		
		SignObjectS.transform.position = new Vector3(Location.x,Location.y+2,Location.z);
	}

	public static void HideSign()
	{
		SignObjectS.SetActive(false);
	}
}
