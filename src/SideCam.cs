/*
 * Camera that either trails the player from a fixed side offset or rides behind it, switched by an
 * on-screen button. LateUpdate lazily finds a target, preferring an object tagged CamPoint over
 * the Player tag. Each frame it then either eases toward the side offset through SetV(2) and looks
 * at the target, or, in behind mode, stays parented to the target or cannon. FromBehind, Init,
 * DownTimer and the target are static, so every SideCam instance shares them.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class SideCam : MonoBehaviour
{
	public static bool Init;

	public bool FollowPlayer;

	public static bool FromBehind;

	private GameObject ThisGO;

	private Transform ThisGOT;

	public static GameObject Player;

	public static Transform PlayerT;

	public Camera d;

	public Texture2D CamChange;

	public static Texture2D CamChangeButton;

	public static Rect CamChangeRect;

	public static GUIStyle EmtyGUI;

	public GameObject Cannon;

	public static Transform CannonT;

	private GameObject CamLookPoint;

	/// <summary>
	/// Frame count that blocks the camera button for 10 frames at start and after each switch. This
	/// stops the second check in OnGUI from flipping the mode straight back in the same call.
	/// </summary>
	public static int DownTimer;

	static SideCam()
	{
		DownTimer = 10;
	}

	public SideCam()
	{
		FollowPlayer = true;
	}

	public virtual void Start()
	{
		Init = false;
		CamChangeButton = UMStats.BPc;
		EmtyGUI = UMStats.EGUI;
		ThisGO = gameObject;
		ThisGOT = ThisGO.transform;
		// The button is a square a tenth of the screen width, at the right edge and 30% down. For
		// example, 1920x1080 gives a 192-pixel square at (1728, 324).
		CamChangeRect = new Rect(Screen.width - Screen.width * 0.1f, Screen.height * 0.3f, Screen.width * 0.1f, Screen.width * 0.1f);
		if (Cannon != null) CannonT = Cannon.transform;
		CamLookPoint = GameObject.FindWithTag("CamPoint");
	}

	public virtual void LateUpdate()
	{
		if (DownTimer > 0) DownTimer--;
		if (FollowPlayer)
		{
			if (Player == null)
			{
				if (CamLookPoint != null) Player = CamLookPoint;
				else Player = GameObject.FindWithTag("Player");
				if (Player != null)
				{
					PlayerT = Player.transform;
					// If behind mode was already chosen when the target is first found, the camera
					// attaches to it immediately.
					if (FromBehind) SetV(1);
				}
			}
			// Side mode repositions every frame. In behind mode the parent carries the camera, and
			// with a cannon the identity local rotation makes it face along the cannon's forward
			// axis.
			if (!FromBehind)
			{
				SetV(2);
				ThisGOT.LookAt(new Vector3(PlayerT.position.x, PlayerT.position.y, PlayerT.position.z));
			}
			else if (Cannon == null) ThisGOT.LookAt(new Vector3(PlayerT.position.x, PlayerT.position.y, PlayerT.position.z));
			else ThisGOT.localRotation = Quaternion.identity;
		}
	}

	public virtual void SetV(int Mode)
	{
		// Mode 1 parents the camera to the target at local offset (0, 392, -216), or to the cannon
		// at local offset (0, 1, -1) when a cannon is set.
		if (Mode == 1) if (Cannon == null)
		{
			ThisGOT.parent = PlayerT.gameObject.transform;
			ThisGOT.localPosition = new Vector3(0, 392, -216);
		}
		else
		{
			ThisGOT.parent = CannonT;
			ThisGOT.localPosition = new Vector3(0, 1, -1);
		}
		if (Mode == 2)
		{
			// The first call snaps to the side offset so the camera does not sweep in from where
			// it was.
			if (!Init)
			{
				ThisGOT.localPosition = new Vector3(PlayerT.position.x + 15, PlayerT.position.y + 15, PlayerT.position.z - 1);
				Init = true;
			}
			// Clearing the parent makes localPosition a world position. The lerp then moves t =
			// deltaTime * 10 of the gap, about 0.17 at 60 fps.
			ThisGOT.parent = null;
			ThisGOT.localPosition = Vector3.Lerp(ThisGOT.localPosition, new Vector3(PlayerT.position.x + 15, PlayerT.position.y + 15, PlayerT.position.z - 1), Time.deltaTime * 10);
		}
	}

	public virtual void OnGUI()
	{
		// The button is neither drawn nor clickable while either pause flag is set.
		if (!UMStats.Paused && !UMStats.CustomPause)
		{
			// The background texture comes from UMStats and the icon is drawn over it; the button
			// uses an empty style so only these textures show.
			GUI.DrawTexture(CamChangeRect, CamChangeButton, ScaleMode.StretchToFill, true, 0);
			GUI.DrawTexture(CamChangeRect, CamChange, ScaleMode.StretchToFill, true, 0);
			if (!FromBehind && DownTimer == 0 && GUI.Button(CamChangeRect, string.Empty, EmtyGUI))
			{
				SetV(1);
				FromBehind = true;
				DownTimer = 10;
			}
			if (FromBehind && DownTimer == 0 && GUI.Button(CamChangeRect, string.Empty, EmtyGUI))
			{
				SetV(2);
				FromBehind = false;
				DownTimer = 10;
			}
		}
	}

	public virtual void Main()
	{
	}
}
