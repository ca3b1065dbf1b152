using UnityEngine;

/// <summary>
/// On "OpenDoor"-tagged objects: OpCl (sent by monsters) toggles the door. Open means its collider
/// is off, so the way is free; closed means it is on.
/// </summary>
[System.Serializable()] public class OpenDoor : UnityEngine.MonoBehaviour {
	private  bool Opened;
	
	public virtual void OpCl () 
	{
		Opened = !Opened;
		
		Collider DoorCollider = (Collider)GetComponent(typeof(Collider));
		if(DoorCollider != null) DoorCollider.enabled = !Opened;
	}
}
