/*
 * Subtracts damage from health and announces the remaining value through a static hit event.
 */
using UnityEngine;

public class EnemyHealth : MonoBehaviour {

	public float health;

	public delegate void EnemyHit(MonoBehaviour obj, float val);
	public static event EnemyHit OnEnemyHit;

	public void Damage (float amount)
	{
		health -= amount;
		if(OnEnemyHit != null)OnEnemyHit(this, health);
	}
}
