/*
 * Every frame, turns this object to look at a point one unit above the player, taking the player
 * from CamControl's static fields once CamControl has found it.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class CamLookingTo : MonoBehaviour
{
	private GameObject Target;

	/// <summary>
	/// Static, so the first instance to resolve it sets the target for every CamLookingTo.
	/// </summary>
	public static Transform TargetT;

	private GameObject ThisCamera;

	private Transform ThisCameraT;

	public virtual void Start()
	{
		ThisCamera = gameObject;
		ThisCameraT = ThisCamera.transform;
	}

	public virtual void Update()
	{
		if (TargetT == null && CamControl.Player != null)
		{
			Target = CamControl.PlayerS;
			TargetT = Target.transform;
		}
		if (TargetT != null) ThisCameraT.LookAt(new Vector3(TargetT.position.x, TargetT.position.y + 1, TargetT.position.z));
	}

	public virtual void Main()
	{
	}
}
