/*
 * Turns a target harmless and sets off its after-effects in one call. Each referenced object is
 * optional and is skipped when unassigned, so one component can serve targets set up in different
 * ways.
 */
using UnityEngine;

public class TurnOffComponents : MonoBehaviour {

	public GameObject body;
	public GameObject head;
	public Transform objToBeFall;
	public SWS.splineMove sMToStopIfNotEnemy;
	public Transform objToPerformTask;

	public void TurnOffShooting()
	{

		if(body)
		{
			body.GetComponent<CapsuleCollider>().enabled=false;
		}

		if(head)
		{
			head.GetComponent<SphereCollider>().enabled=false;
		}

		if(objToBeFall)
		{
			// Detached from its parent first, so it falls on its own once physics takes over.
			objToBeFall.parent=null;
			objToBeFall.GetComponent<Rigidbody>().isKinematic=false;
		}

		if(sMToStopIfNotEnemy)
		{
			sMToStopIfNotEnemy.Stop();

		}

		if(objToPerformTask)
		{
			objToPerformTask.GetComponent<Animation>().Play();
		}

	}

}
