/*
 * While the object named Player is lower than this object, the player is deactivated and
 * UMHar.PlayerHP drops by 1 each frame as long as it is above zero. The check repeats every frame
 * because the deactivated player's transform still exists.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class FallInWatter : MonoBehaviour
{
	public virtual void Start()
	{
		Water = gameObject;
		WaterT = Water.transform;
		Player = GameObject.Find("Player");
		PlayerT = Player.transform;
	}

	public virtual void Update()
	{
		if (WaterT.position.y > PlayerT.position.y)
		{
			Player.SetActive(false);
			if (UMHar.PlayerHP > 0) UMHar.PlayerHP -= 1;
		}
	}

	public virtual void Main()
	{
	}

	private GameObject Water;

	private Transform WaterT;

	private GameObject Player;

	private Transform PlayerT;
}
