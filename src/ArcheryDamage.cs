/*
 * The first ApplyDamage call, whatever its amount, waits one second, raises the static
 * OnArcheryHit event and then deactivates the parent; later calls do nothing because isHitted
 * stays set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ArcheryDamage : MonoBehaviour {
	
	public delegate void ArcheryHit();
	public static event ArcheryHit OnArcheryHit;	//static event declaration
	public bool isHitted;
	Transform parent;
	Rigidbody rB;

	void Start () {
		parent = transform.parent;
		rB = parent.GetComponent<Rigidbody> ();
	}

	public void ApplyDamage (float damage)
	{
		if (!isHitted) {
			isHitted = true;
			StartCoroutine (Destroy ());
		}
	}

	IEnumerator Destroy()
	{
		yield return new WaitForSeconds (1.0f);
		// Called without a null check, so the event needs at least one subscriber by this point.
		OnArcheryHit.Invoke ();
		parent.gameObject.SetActive (false);
	}
	
}
