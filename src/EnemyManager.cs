/*
 * Connects enemy events to their path movers and to the rest of the game. It subscribes in
 * OnEnable and unsubscribes in OnDisable. Each EnemyAI move request becomes a call on that enemy's
 * splineMove, and EnemyAI's death and hostage events are raised again as this class's own static
 * events. Hits from DamageManager and BreakableWithPerson share one handler, which kills the
 * enemy, counts headshots and plays the death sound.
 */
using UnityEngine;
using DG.Tweening;

public class EnemyManager : MonoBehaviour {

	public delegate void HeadShot();
	public static event HeadShot ShowHeadShot;

	public delegate void BodyShot();
	public static event BodyShot ShowBodyShot;
	
	public delegate void EnemyDeath ();
	public static event EnemyDeath OnEnemyDeath;
	
	public delegate void PublicDeath ();
	public static event PublicDeath OnPublicDeath;

	public delegate void EnemyDeathByEnemy ();
	public static event EnemyDeathByEnemy OnEnemyDeathByEnemy;

	public delegate void AlertHostage();
	public static event AlertHostage OnAlertHostage;

	public delegate void AlertHostageVillan();
	public static event AlertHostageVillan OnAlertHostageVillan;

	public delegate void PhoneCall();
	public static event PhoneCall OnPhoneCall;

	void OnEnable()
	{
		EnemyAI.OnStartMove += OnStartMove;
		EnemyAI.OnPauseMove += OnPauseMove;
		EnemyAI.OnResumeMove += OnResumeMove;
		EnemyAI.OnStopMove += OnStopMove;
		EnemyAI.OnChangeSpeed += OnChangeSpeed;
		EnemyAI.OnEnemyDeath += OnEnemyDeath_;
		EnemyAI.OnPublicDeath += OnPublicDeath_;
		EnemyAI.OnEnemyDeathByEnemy += OnEnemyDeathByEnemy_;
		EnemyAI.OnAlertHostage += EnemyAI_OnAlertHostage;
		EnemyAI.OnAlertHostageVillan += EnemyAI_OnAlertHostageVillan;
		LevelController.OnAlertTarget += OnAlertTarget;
		DamageManager.OnHitted += OnHitted;
		EnemyHealth.OnEnemyHit += OnEnemyHit;
		BreakableWithPerson.OnEnemyHit += OnHitted;
		SplineMoveEvents.OnPhoneCall += SplineMoveEvents_OnPhoneCall;
	}

	/// <summary>
	/// Each subscription made in OnEnable is removed here; otherwise the static events would keep
	/// calling a disabled manager.
	/// </summary>
	void OnDisable()
	{		
		EnemyAI.OnStartMove -= OnStartMove;
		EnemyAI.OnPauseMove -= OnPauseMove;
		EnemyAI.OnResumeMove -= OnResumeMove;
		EnemyAI.OnStopMove -= OnStopMove;
		EnemyAI.OnChangeSpeed -= OnChangeSpeed;
		EnemyAI.OnEnemyDeath -= OnEnemyDeath_;
		EnemyAI.OnPublicDeath -= OnPublicDeath_;
		EnemyAI.OnEnemyDeathByEnemy -= OnEnemyDeathByEnemy_;
		EnemyAI.OnAlertHostage -= EnemyAI_OnAlertHostage;
		EnemyAI.OnAlertHostageVillan -= EnemyAI_OnAlertHostageVillan;
		LevelController.OnAlertTarget -= OnAlertTarget;
		DamageManager.OnHitted -= OnHitted;
		EnemyHealth.OnEnemyHit -= OnEnemyHit;
		BreakableWithPerson.OnEnemyHit -= OnHitted;
		SplineMoveEvents.OnPhoneCall -= SplineMoveEvents_OnPhoneCall;
	}

	void OnStartMove (MonoBehaviour obj)
	{
		// A disabled splineMove is enabled before StartMove is called.
		if(!obj.GetComponent<SWS.splineMove>().enabled)
			obj.GetComponent<SWS.splineMove>().enabled = true;

		obj.GetComponent<SWS.splineMove>().StartMove();
	}

	void OnPauseMove(MonoBehaviour obj)
	{
		obj.GetComponent<SWS.splineMove>().Pause(0);
		
	}

	void OnResumeMove(MonoBehaviour obj)
	{
		obj.GetComponent<SWS.splineMove>().Resume();
	}

	void OnStopMove (MonoBehaviour obj)
	{
		obj.GetComponent<SWS.splineMove>().Stop();
	}

	void OnChangeSpeed (MonoBehaviour obj, float speed)
	{
		obj.GetComponent<SWS.splineMove>().ChangeSpeed(speed);
	}

	/// <summary>
	/// These relays raise EnemyAI's events again so other code can listen on EnemyManager; nothing
	/// is sent when there are no listeners.
	/// </summary>
	void OnEnemyDeath_ ()
	{
		if(OnEnemyDeath != null)
		{
			OnEnemyDeath();
		}
	}

	void OnPublicDeath_ ()
	{
		
		if(OnPublicDeath != null)
		{
			OnPublicDeath();
		}
	}

	void OnEnemyDeathByEnemy_ ()
	{
		
		if(OnEnemyDeathByEnemy != null)
		{
			OnEnemyDeathByEnemy();
		}
	}

	void EnemyAI_OnAlertHostage ()
	{
		if(OnAlertHostage != null)OnAlertHostage();
	}

	void EnemyAI_OnAlertHostageVillan ()
	{
		if(OnAlertHostageVillan != null)OnAlertHostageVillan();
	}

	void OnAlertTarget (Transform obj)
	{
		// Dead enemies are skipped, so an alert never pulls one out of the death state.
		if(obj.GetComponent<EnemyAI>().currentState != EnemyAI.State.death)
			obj.GetComponent<EnemyAI>().ChangeState(EnemyAI.State.alert);
	}

	void OnHitted(Transform obj, bool isHeadShot, bool isBodyShot, Vector3 attackDir, Vector3 attackerPos)
	{
		// Every hit is handled as lethal: the enemy dies and its shooting is turned off, whatever
		// flags came with the hit.
		obj.GetComponent<EnemyAI>().ChangeState(EnemyAI.State.death);
		obj.GetComponent<TurnOffComponents>().TurnOffShooting();

		// Only headshots raise noOfHeadshots. A hit flagged as both counts as a headshot only, and
		// a hit flagged as neither raises no event.
		if(isHeadShot)
		{
			SessionManager.noOfHeadshots++;
			if(ShowHeadShot != null)
			{
				ShowHeadShot();
			}
		}else if(isBodyShot)
		{
			if(ShowBodyShot != null)
			{
				ShowBodyShot();
			}
		}
		
		// The death sound plays for every hit, including hits with no shot flag.
		SoundManager.PlayFX(SoundManager.FX.Death);
	}

	/// <summary>
	/// Only logs; the health value passed in is not used.
	/// </summary>
	void OnEnemyHit (MonoBehaviour obj, float val)
	{
		Debug.Log("OnEnemyHit ()");
	}

	void SplineMoveEvents_OnPhoneCall (MonoBehaviour obj)
	{
		// The enemy that made the call is set to idle before listeners are told of the phone call.
		obj.GetComponent<EnemyAI>().ChangeState(EnemyAI.State.idle);

		if(OnPhoneCall != null)OnPhoneCall();
	}
}
