// Stand-in for the first-person kit and the minimap package the game's scripts name: only the members
// they use, as plain state.
using UnityEngine;
using UnityEngine.AI;

public class AI : MonoBehaviour
{
	public bool walkOnPatrol = true;
	public WaypointGroup waypointGroup;
	public bool isPlayerDetected;
	public float listenRange;
	public float attackRange;
	public float shootRange;
	public NavMeshAgent agent;
}

public class WaypointGroup : MonoBehaviour { }

public class FPSPlayer : MonoBehaviour { }

public class PlayerWeapons : MonoBehaviour
{
	public WeaponBehavior CurrentWeaponBehaviorComponent;
}

public class WeaponBehavior : MonoBehaviour
{
	public Animation WeaponAnimationComponent;
}

public class InputControl : MonoBehaviour
{
	// There is no input device to hold or release.
	public void moveForward(string state)
	{
	}
}

public class BreakableObject : MonoBehaviour
{
	public float hitPoints = 1f;

	public void ApplyDamage(float damage)
	{
		hitPoints -= damage;
		if (hitPoints <= 0f)
			Destroy(gameObject);
	}
}

public class bl_MiniMapItem : MonoBehaviour
{
	// Takes the item off the minimap.
	public void DestroyItem()
	{
		Destroy(this);
	}
}
