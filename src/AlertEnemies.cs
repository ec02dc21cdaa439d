/*
 * Raises the static OnEnemiesAlerted event once, when the first collider tagged tagToBeCompared
 * enters; the BoxCollider is switched off one second after Awake, so only entries in that first
 * second count.
 */
using UnityEngine;
using System.Collections;

public class AlertEnemies : MonoBehaviour {

	public delegate void EnemiesAlerted();
	public static event EnemiesAlerted OnEnemiesAlerted;	//static event declaration

	public string tagToBeCompared;
	public bool once;

	void Awake()
	{
		StartCoroutine (HideCollider());
	}

	IEnumerator HideCollider ()
	{
		yield return new WaitForSeconds (1.0f);
		GetComponent<BoxCollider>().enabled = false;
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.CompareTag (tagToBeCompared) && !once) {
			once = true;
			if (OnEnemiesAlerted != null) {
				OnEnemiesAlerted ();
			}

		}
	}
}
