/*
 * Runs one enemy as a state machine. ChangeState records the previous state, stores the new one
 * and plays that state's animation clip. Path movement is not done here: it is requested through
 * static events that pass this component to their listener. Start applies the initial state and
 * may schedule one delayed switch to otherPoseState. Deaths and hostage alerts are announced
 * through more static events, and Alert and Death branch on previousState.
 */
using UnityEngine;
using System.Collections;
using SWS;

public class EnemyAI : MonoBehaviour {

	public Animation animation_;
	
	/// <summary>
	/// none makes ChangeStateAnimation return at once, leaving the current clip and movement
	/// untouched.
	/// </summary>
	public enum State{idle, walk, run, alert, death, fire, hostage, hostageVillan, none};
	public State currentState;
	
	public string idlePrefix;
	public string walkPrefix; 
	public string runPrefix; 
	public string alertPrefix;
	public string deathPrefix;
	public string firePrefix;
	public string hostagePrefix;
	public string hostageVillanPrefix;
	
	public float walkSpeed;
	public float runSpeed;

	public bool debugLog;

	public Transform target;

	public GameObject laserObject;

	public bool isOnVehicle;
	public Animation vehicleAnimationModel;

	public float initialDelayForOtherPose;
	public State otherPoseState;
	/// <summary>
	/// Handle for the delayed NextPose switch, kept so that Alert, Death and DeathByEnemy can
	/// cancel it.
	/// </summary>
	Coroutine otherPoseCo;
    State previousState;

	public delegate void EnemyDeath ();
	public static event EnemyDeath OnEnemyDeath;

	public delegate void EnemyDeathReason (string reason);
	public static event EnemyDeathReason OnEnemyDeathReason;

	public delegate void EnemyDeathByEnemy ();
	public static event EnemyDeathByEnemy OnEnemyDeathByEnemy;

	public delegate void PublicDeath ();
	public static event PublicDeath OnPublicDeath;

	/// <summary>
	/// These events are static and shared by all enemies, so the component is passed to let the
	/// listener act on this enemy's own path mover.
	/// </summary>
	public delegate void StartMove (MonoBehaviour obj);
	public static event StartMove OnStartMove;
	
	public delegate void PauseMove (MonoBehaviour obj);
	public static event PauseMove OnPauseMove;

	public delegate void ResumeMove (MonoBehaviour obj);
	public static event ResumeMove OnResumeMove;
	
	public delegate void StopMove (MonoBehaviour obj);
	public static event StopMove OnStopMove;

	public delegate void ChangeSpeed (MonoBehaviour obj, float speed);
	public static event ChangeSpeed OnChangeSpeed;

	public delegate void AlertHostage();
	public static event AlertHostage OnAlertHostage;

	public delegate void AlertHostageVillan();
	public static event AlertHostageVillan OnAlertHostageVillan;

	/// <summary>
	/// When set, Death only reports dieMessage and plays the clip; it raises no death events and
	/// does not remove the object.
	/// </summary>
	public bool shouldNotDie;
	public string dieMessage;
	public Transform deadReplacement;
	Transform dead;
	public bool isDied;

	void Start () 
	{
		if(initialDelayForOtherPose > 0)
		{
			otherPoseCo = StartCoroutine(NextPose());
		}
		
		ChangeStateAnimation();
	}

	void Update()
	{
		// Only in the fire state does the enemy turn each frame to face target.
		if(currentState == State.fire && target)
		{
			transform.LookAt(target);
		}
	}
	
	void PlayPreviousState()
	{
		ChangeState(previousState);
	}

	void OnChangeState (State st)
	{
		// Saved before it is overwritten, because Alert and Death read the state being left.
		previousState = currentState;
		currentState = st;
		ChangeStateAnimation();
	}

	public void ChangeState (State st)
	{
		OnChangeState(st);
	}
	
	void ChangeStateAnimation()
	{
		if(currentState == State.none)
			return ;
		if(currentState == State.idle)
		{
			Idle();
		}else if(currentState == State.walk)
		{
			// Walk and run start the path mover and pause it here; Walk or Run then sets the speed
			// and resumes it.
			OnStartMove (this);
			OnPauseMove (this);
			Walk();
		}else if(currentState == State.run)
		{
			OnStartMove (this);
			OnPauseMove (this);
			Run();
		}else if(currentState == State.alert)
		{
			Alert();
		}else if(currentState == State.death)
		{
			Death();
		}else if(currentState == State.fire)
		{
			Fire();
		}else if(currentState == State.hostage)
		{
			Hostage();
		}else if(currentState == State.hostageVillan)
		{
			HostageVillan();
		}
	}

	IEnumerator NextPose()
	{
		yield return new WaitForSeconds(initialDelayForOtherPose);
		
		ChangeState(otherPoseState);
	}
	
	void Idle()
	{
		DebugLog("Idle ()");
		animation_.Play(idlePrefix);
	}
	
	void Walk()
	{
		DebugLog("Walk ()");
		OnChangeSpeed (this, walkSpeed); 
		OnResumeMove (this);
		
		animation_.Play(walkPrefix);
	}

	void Run()
	{
		DebugLog("Run ()");
		OnChangeSpeed (this, runSpeed);
		OnResumeMove (this);

		animation_.Play(runPrefix);
	}
	
	void Alert()
	{
		DebugLog("Alert ()");
		if(otherPoseCo != null)StopCoroutine(otherPoseCo);
		// After walk or run the path mover is already started, so only the pause is needed.
		if(previousState != State.walk && previousState != State.run)
		{
			OnStartMove (this);
		}
		OnPauseMove (this);
		// A hostage villain that is alerted plays the alert clip and stays paused; any other state
		// switches to running along the path.
		if(previousState == State.hostageVillan)
		{
			animation_.Play(alertPrefix);
		}else{
			Run();
		}
	}
	
	void Death()
	{
		DebugLog("Death ()");
		if(otherPoseCo != null)StopCoroutine(otherPoseCo);
		OnStopMove (this);
		if(GetComponent<MuzzleHandler>())
		{
			GetComponent<MuzzleHandler>().StopMuzzle();
		}
			
		
		if(shouldNotDie)
		{
			if(OnEnemyDeathReason != null)OnEnemyDeathReason(dieMessage);
			
			if(isOnVehicle)
			{
				transform.parent.parent = null;
				if(GetComponent<Rigidbody>())
				GetComponent<Rigidbody>().isKinematic = false;
				
			}
			animation_.Play(deathPrefix);
			return ;
			
		}else{
			// Objects whose name contains SoldierBadNPC count as enemy kills; any other death is
			// reported as a public death.
			if(name.Contains("SoldierBadNPC"))
			{
				if(OnEnemyDeath != null)
				{
					OnEnemyDeath();

					if(gameObject.GetComponent<bl_MiniMapItem>() != null)
						gameObject.GetComponent<bl_MiniMapItem>().DestroyItem();
				}

			}else{
				if(OnPublicDeath != null)OnPublicDeath();
			}

			// A death during a hostage scene alerts the other side: a hostage state alerts
			// villains, and a villain state alerts hostages.
			if(previousState == State.hostage)
			{
				if(OnAlertHostageVillan != null) OnAlertHostageVillan();

			}else if(previousState == State.hostageVillan)
			{
				if(OnAlertHostage != null) OnAlertHostage();
			}
			
			if(!deadReplacement)
			{
				if(isOnVehicle)
				{
					 // The grandparent is split off and destroyed after five seconds while its
					 // vehicle animation plays; this object and its direct parent stay.
					 GameObject obj = transform.parent.parent.gameObject;
					transform.parent.parent = null;
					vehicleAnimationModel.Play();
					Destroy(obj, 5f);
				}
				
				animation_.Play(deathPrefix);
			}
			else
			{
				// The replacement takes the enemy's place and pose.
				dead = Instantiate(deadReplacement, transform.position, transform.rotation);
				CopyTransformsRecurse(transform, dead);
				Destroy(gameObject);
			}
		}

		if(laserObject)
		{
			laserObject.SetActive(false);
		}

	}
	
	/// <summary>
	/// Copies world position and rotation, then for each child of dst looks up a direct child of
	/// src with the same name and recurses. For example, a dst child named Head takes its pose from
	/// src's Head; dst children with no match keep their own pose.
	/// </summary>
	static void CopyTransformsRecurse (Transform src, Transform dst)
	{
		dst.position = src.position;
		dst.rotation = src.rotation;
		
		foreach (Transform child in dst)
		{
			// Match the transform with the same name
			var curSrc = src.Find(child.name);
			if (curSrc )
				CopyTransformsRecurse (curSrc, child);
		}
	}
	
	public void DeathByEnemy()
	{
		// isDied makes repeat calls do nothing.
		if(isDied)return ;
		
		isDied = true;
		DebugLog("DeathByEnemy ()");
		if(otherPoseCo != null)StopCoroutine(otherPoseCo);
		OnStopMove (this);

		if(OnEnemyDeathByEnemy != null)OnEnemyDeathByEnemy();
		animation_.Play(deathPrefix);
		
		Destroy(transform.parent.gameObject, 5f);
	}
	
	void Fire()
	{
		DebugLog("Fire ()");
		animation_.Play(firePrefix);
		// Invoke looks up ActivateLaser by its name, so renaming that method stops the laser from
		// being reset.
		Invoke("ActivateLaser", 2.5f);
	}

	void ActivateLaser()
	{
		if(laserObject)
		{
			laserObject.GetComponent<LaserScopeCSharp>().ResetTarget();
		}
	}

	void Hostage()
	{
		DebugLog("Hostage ()");
		animation_.Play(hostagePrefix);
	}

	void HostageVillan()
	{
		DebugLog("HostageVillan ()");
		animation_.Play(hostageVillanPrefix);
	}
	
	/// <summary>
	/// Alert reports runPrefix, and every state without a case returns a single space.
	/// </summary>
	public string GetCurrentAnimationName ()
	{
		if(currentState == State.idle)
			return idlePrefix;
		if(currentState == State.walk)
			return walkPrefix;
		if(currentState == State.run || currentState == State.alert)
			return runPrefix;
		return " ";
	}
	
	void DebugLog(string str)
	{
		if(debugLog)
			Debug.Log(str);
	}
}
