using UnityEngine;

/// <summary>
/// Sits on a head or body collider and reports every hit for the enemy it belongs to.
/// </summary>
public class DamageManager : MonoBehaviour 
{
	public delegate void Hitted(Transform obj, bool isHeadShot, bool isBodyShot, Vector3 attackDir, Vector3 attackerPos);
	public static event Hitted OnHitted;

	public Transform enemy;
	public bool isHead;

	public void ApplyDamage(float damage, Vector3 attackDir, Vector3 attackerPos, Transform attacker, bool isPlayer, bool isExplosion, Rigidbody hitBody, float force)
	{
		if(OnHitted != null)
			OnHitted(enemy, isHead, !isHead, attackDir, attackerPos);
	}
}
