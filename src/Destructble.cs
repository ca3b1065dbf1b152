using UnityEngine;

/// <summary>
/// On "Dest"-tagged objects: loses HP when rammed and is hidden at 0.
/// </summary>
[System.Serializable()] public class Destructble : UnityEngine.MonoBehaviour {
	public int HP = 100;
	
	public virtual void TakeDamage (int Damage) 
	{
		HP -= Damage;
		if(HP <= 0) gameObject.SetActive(false);
	}
}
