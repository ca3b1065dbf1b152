/*
 * Doubles damage taken on this part and forwards it to the Monster on Head, and hides this part
 * once that monster's HP falls below 1.
 */
using UnityEngine;

[System.Serializable()] public class ZombieHead : UnityEngine.MonoBehaviour {

	//Whole-monster
	public GameObject Head;
	
	private  int DamageX2;
	
	public virtual void TakeDamage(int Damage)
	{
		//HEADSHOT IS X2
		DamageX2 = Damage*2;
		
		((Monster)Head.GetComponent(typeof(Monster))).TakeDamage(DamageX2);
		
	}
		
	public virtual void Update()
	{
		if(((Monster)Head.GetComponent(typeof(Monster))).MonsterHPCheck()<1) this.gameObject.SetActive(false);

	}
}
