/*
 * Spins the first child about its local Z, 0.01 degrees per frame.
 */
using UnityEngine;

public class Sky : MonoBehaviour
{
	Transform overSky;
	
	public virtual void Start () {
		overSky = transform.GetChild(0).transform;
	}
	
	public virtual void Update () {
		overSky.Rotate(0f, 0f, 0.01f);
	}
}
