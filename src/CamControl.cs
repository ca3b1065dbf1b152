/*
 * Each frame, enables whichever of up to five assigned cameras is strictly nearest the object
 * tagged Player, and disables the others. Start caches the transforms of the assigned cameras.
 * Update finds the player lazily and publishes it through the static Player and PlayerS fields,
 * which CamLookingTo reads. It then measures player-to-camera distances and toggles the cameras.
 * Setting the static DisabledAll switches every assigned camera off instead of choosing one.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class CamControl : MonoBehaviour
{
	public Camera Cam1;

	public Camera Cam2;

	public Camera Cam3;

	public Camera Cam4;

	public Camera Cam5;

	private Transform Cam1T;

	private Transform Cam2T;

	private Transform Cam3T;

	private Transform Cam4T;

	private Transform Cam5T;

	/// <summary>
	/// Player-to-camera distances. An unassigned camera keeps the 10000 default, so it only "wins"
	/// if every real camera is farther than that, and even then it is never enabled because it is
	/// null.
	/// </summary>
	private float P2C1;

	private float P2C2;

	private float P2C3;

	private float P2C4;

	private float P2C5;

	public static GameObject Player;

	private Transform PlayerT;

	private Vector3 PlayerPos;

	public static GameObject PlayerS;

	public static bool DisabledAll;

	static CamControl()
	{
		Player = null;
		PlayerS = null;
		DisabledAll = false;
	}

	public CamControl()
	{
		P2C1 = 10000;
		P2C2 = 10000;
		P2C3 = 10000;
		P2C4 = 10000;
		P2C5 = 10000;
	}

	public virtual void Start()
	{
		if (Cam1 != null) Cam1T = Cam1.gameObject.transform;
		if (Cam2 != null) Cam2T = Cam2.gameObject.transform;
		if (Cam3 != null) Cam3T = Cam3.gameObject.transform;
		if (Cam4 != null) Cam4T = Cam4.gameObject.transform;
		if (Cam5 != null) Cam5T = Cam5.gameObject.transform;
	}

	public virtual void Update()
	{
		if (Player == null) Player = GameObject.FindWithTag("Player");
		if (Player != null && PlayerT == null)
		{
			PlayerS = Player;
			PlayerT = Player.transform;
		}
		// Until the player is found and while DisabledAll is false, neither branch runs and the
		// cameras keep whatever enabled state they had.
		if (!DisabledAll && PlayerT != null)
		{
			PlayerPos = PlayerT.position;
			if (Cam1 != null) P2C1 = Vector3.Distance(PlayerPos, Cam1T.position);
			if (Cam2 != null) P2C2 = Vector3.Distance(PlayerPos, Cam2T.position);
			if (Cam3 != null) P2C3 = Vector3.Distance(PlayerPos, Cam3T.position);
			if (Cam4 != null) P2C4 = Vector3.Distance(PlayerPos, Cam4T.position);
			if (Cam5 != null) P2C5 = Vector3.Distance(PlayerPos, Cam5T.position);
			if (Cam1 != null)
			{
				// Strict less-than means a tie enables neither tied camera. For example, if Cam1
				// and Cam2 are both 5 units away and the rest are farther, no camera is enabled
				// that frame.
				if (P2C1 < P2C2 && P2C1 < P2C3 && P2C1 < P2C4 && P2C1 < P2C5) Cam1.enabled = true;
				else Cam1.enabled = false;
			}
			if (Cam2 != null)
			{
				if (P2C2 < P2C1 && P2C2 < P2C3 && P2C2 < P2C4 && P2C2 < P2C5) Cam2.enabled = true;
				else Cam2.enabled = false;
			}
			if (Cam3 != null)
			{
				if (P2C3 < P2C1 && P2C3 < P2C2 && P2C3 < P2C4 && P2C3 < P2C5) Cam3.enabled = true;
				else Cam3.enabled = false;
			}
			if (Cam4 != null)
			{
				if (P2C4 < P2C1 && P2C4 < P2C2 && P2C4 < P2C3 && P2C4 < P2C5) Cam4.enabled = true;
				else Cam4.enabled = false;
			}
			if (Cam5 != null)
			{
				if (P2C5 < P2C1 && P2C5 < P2C2 && P2C5 < P2C3 && P2C5 < P2C4) Cam5.enabled = true;
				else Cam5.enabled = false;
			}
		}

		else if (DisabledAll)
		{
			if (Cam1 != null) Cam1.enabled = false;
			if (Cam2 != null) Cam2.enabled = false;
			if (Cam3 != null) Cam3.enabled = false;
			if (Cam4 != null) Cam4.enabled = false;
			if (Cam5 != null) Cam5.enabled = false;
		}
	}

	public virtual void Main()
	{
	}
}
