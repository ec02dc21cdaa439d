/*
 * Drives a slow-motion projectile: Start drops the time scale to 0.3, setTargetObject stores the
 * raycast hit to aim at, and the animation event with state 1 releases it, after which FixedUpdate
 * pushes it at the target each physics step. A Flesh-tagged contact calls TargetHit, which damages
 * the target's DamageManager, raises the hit events and tweens the time scale down and back up;
 * any other contact destroys the bullet, and OnDestroy still runs TargetHit if no hit was
 * recorded.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Bullet : MonoBehaviour
{
	public delegate void	TimeScaleNormal();
	public static event		TimeScaleNormal	OnTimeScaleNormal;		// event Declaration
	public event	System.Action	OnBulletCollision_Event;		// event Declaration
	public event	System.Action	OnBulletDestroy_Event;			// event Declaration
	public event	System.Action	AnimationCompleteEvent;			// event Declaration
	public delegate void EnableGamePlay(GameObject cam);
	public static event EnableGamePlay OnEnableGamePlay;			// static event Declaration

	Camera							cam;
	[HideInInspector] public float	damageAmt;
	[HideInInspector] public Vector3 directionArg;
	[HideInInspector] public Vector3 playerPos;
	[HideInInspector] public Transform myTransform;
	[HideInInspector] public bool	isPlayer, isExplosion;
	bool							isTargetHit;
	public GameObject				targetEnemy;
	Collider						target;		//target collider for TargetHit method when quit application while running
	DamageManager					targetCharacter;
	bool							isDestroyMe;
	float							speed;
	public float					camStopDistance;
	public float 					bulletSpeed = 40.0f;
	bool							startBulletMovement;
	bool							startBulletScale;
	public GameObject				bulletMesh;
	public GameObject				prefab_unscaledTimer;
	public GameObject				bulletTailObject;
	bool							isGamePaused;
	bool							isGameOver;

	void Start()
	{
		// Child order is a precondition: child 0 must be the mesh and child 1 must carry the
		// camera.
		cam                        = transform.GetChild(1).GetComponent<Camera> ();
		bulletMesh = transform.GetChild (0).gameObject;
		// This changes the project-wide layer collision matrix, not only this bullet's collisions.
		Physics.IgnoreLayerCollision(11, 26);

		speed                      = bulletSpeed;
		Time.timeScale			   = 0.3f;
	}
	RaycastHit hit;

	void FixedUpdate ()
	{
		if(!isDestroyMe)
		{
			if (hit.collider != null)
				transform.LookAt (2.0F * transform.position - hit.point);

			if (startBulletMovement) 
			{
				// The speed chosen below applies from the next step; with bulletSpeed 40 it is 250
				// while far and 80 once within camStopDistance.
				GetComponent<Rigidbody> ().velocity = transform.TransformDirection (new Vector3 (0, 0, -speed * Time.deltaTime));
				if(Vector3.Distance(transform.position, targetEnemy.transform.position) < camStopDistance)
				{
					// Unparenting leaves the camera where it is, so it stops following while the
					// bullet flies on.
					cam.transform.parent  = null;
					speed  				  = bulletSpeed*2.0f;
				}
				else
					speed 				  = bulletSpeed*6.25f;
			    
				if (bulletTailObject != null && !bulletTailObject.activeInHierarchy) 
				{
					bulletTailObject.SetActive (true);
				}
		    }
		}
	}

	public void setTargetObject(RaycastHit hit_)
	{
		hit = hit_;
		// Expects hit_ to have a collider; targetEnemy is read every movement step after release.
		targetEnemy = hit.collider.gameObject;
	}

	void OnCollisionEnter (Collision collision)
	{
		target = collision.collider;
		if (!isDestroyMe && collision.collider.transform.tag == "Flesh") 
		{
			TargetHit (collision.collider);
		} 
		else if (!isDestroyMe) 
		{
			Destroy (transform.gameObject);
		}
	}

	void OnTriggerEnter(Collider other)
	{
		target = other;
		// Raised on every trigger entry before the tag check, so listeners hear of it even when
		// the bullet is only destroyed.
		if (OnTimeScaleNormal != null) {
			OnTimeScaleNormal ();
		}

		if (!isDestroyMe && other.transform.tag == "Flesh") 
		{
			TargetHit (other);
		} 
		else if (!isDestroyMe) 
		{
			if(OnBulletCollision_Event != null)
				OnBulletCollision_Event();
			Destroy (transform.gameObject);
		}
	}

	public void TargetHit(Collider collider)
	{
		isTargetHit			  = true;
		isDestroyMe 		  = true;
		transform.GetComponent<Rigidbody> ().isKinematic 	= true;

		if (bulletTailObject != null) {
			bulletTailObject.SetActive (false);
		}
	
		if (targetEnemy) 
		{	
			GetComponent<Animation>().Stop();

			// The DamageManager comes from targetEnemy, the object the ray hit, not from the
			// collider passed in.
			targetCharacter 			= targetEnemy.GetComponent<DamageManager>();
			targetCharacter.ApplyDamage (damageAmt, directionArg, playerPos, myTransform, isPlayer, isExplosion, null, 0);

			bulletMesh.SetActive (false);

			if(OnBulletCollision_Event != null)
				OnBulletCollision_Event();
			
			if(OnEnableGamePlay != null)
				OnEnableGamePlay (cam.gameObject);
		}

		MeshRenderer[] meshRen 		   = transform.GetComponentsInChildren<MeshRenderer> ();

		for (int i = 0; i < meshRen.Length; i++) 
		{
			Destroy(meshRen[i].gameObject, 3.0f);
		}

		// The first tween takes the time scale from its current value to 0.01 over 0.3 unscaled
		// seconds; the second starts 1.4 unscaled seconds later and goes from 0.3 to 1 in 0.05
		// seconds.
		iTween.ValueTo(transform.gameObject, iTween.Hash("from", Time.timeScale, "to", 0.01f, 
			"time", 0.3f, "onupdate", "f1" , "ignoretimescale" , true));

		iTween.ValueTo(transform.gameObject, iTween.Hash("from", 0.3f, "to", 1 , "delay" , 1.4f,
			"time", 0.05f, "onupdate", "f1" , "ignoretimescale" , true));
	}

	// Receives the time scale values that TargetHit's tweens send.
	void f1(float val)
	{
		Time.timeScale = val;
	}

	public void OnAnimationCompleteEvent(int state)
	{
		if (state == 1) {			//Throw State
			startBulletMovement 	= true;
			// Faces away from the target collider's position so the minus Z velocity in
			// FixedUpdate heads straight at it; this needs setTargetObject to have run first.
			transform.LookAt (2.0F * transform.position - hit.collider.transform.position);

			if (transform.GetComponent<BoxCollider> ()) {
				transform.GetComponent<BoxCollider> ().enabled = true;
			}

			if(AnimationCompleteEvent != null)
				AnimationCompleteEvent();
		} else {					//Idle State
			startBulletScale		= true;
		}
	}

	void OnDestroy()
	{
		// Covers destruction before any hit, so damage and the hit events still fire. isTargetHit
		// keeps TargetHit from running twice. Its time scale tweens go with this object, so time
		// goes back to normal here.
		if (!isTargetHit && target)
		{
			TargetHit (target);
			Time.timeScale = 1f;
		}

		if (OnBulletDestroy_Event != null)
			OnBulletDestroy_Event();
	}

	private UnscaledTimer CreateUnscaledTimer(float delay_)
	{
		GameObject tmpObj   = Instantiate(prefab_unscaledTimer, Vector3.zero, Quaternion.identity);
		tmpObj.transform.parent 	= transform;
		// The timer is returned without being started, so StartTimer must be called before Toggle
		// or the elapsed getters give anything new.
		UnscaledTimer tmpTimer   	= (UnscaledTimer) tmpObj.GetComponent("UnscaledTimer");
		tmpTimer.SetTimeDuration(delay_);
		return (tmpTimer);
	}
}
