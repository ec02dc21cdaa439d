/*
 * When the player enters the trigger or AlertIt is called, the AI is turned off, the fail object
 * is shown, and the patrol is stopped or the path swapped to alertPath; the AI comes back on after
 * half a second of scaled time.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class Alert : MonoBehaviour {

	public AI AIComponent;
	public bool isIdle;
	public WaypointGroup alertPath;
	public GameObject alertGameFail;
	bool once;
	IEnumerator AlertCoroutine ()
	{
		AIComponent.enabled = false;
		alertGameFail.SetActive (true);
		if (!isIdle) {
			AIComponent.walkOnPatrol	= false;
		} else {
			AIComponent.waypointGroup	= alertPath;

		}

		yield return new WaitForSeconds (0.5f);

		AIComponent.enabled 		= true;

	}

	/// <summary>
	/// AlertIt has no once guard of its own, so each call runs the whole sequence again.
	/// </summary>
	public void AlertIt()
	{
		StartCoroutine (AlertCoroutine());
	}
	void OnTriggerEnter(Collider other)
	{
		if (other.CompareTag ("Player")&& !once) {
			once = true;
			AlertIt () ;
		}
	}

}
