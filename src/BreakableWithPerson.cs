/*
 * Raises a static body-shot hit event for the assigned enemy on every damage call, then applies
 * the base damage.
 */
using UnityEngine;

public class BreakableWithPerson : BreakableObject
{
	public delegate void EnemyHit(Transform obj, bool isHeadShot, bool isBodyShot, Vector3 attackDir, Vector3 attackerPos);
	public static event EnemyHit OnEnemyHit; 
	public Transform enemy;
	
	/// <summary>
	/// The new keyword hides the base method rather than overriding it, so calls made through a
	/// BreakableObject reference skip the event.
	/// </summary>
	new public void ApplyDamage(float damage)
	{
		if(OnEnemyHit != null)
			OnEnemyHit(enemy, false, true, Vector3.zero, Vector3.zero);
		
		base.ApplyDamage(damage);
	}
}
