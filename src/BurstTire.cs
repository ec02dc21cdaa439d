/*
 * When a tire is hit, the vehicle stops on its spline and the burst animation plays. If no
 * character is required, a static accident event is raised. Otherwise a timed sequence opens the
 * door, plays the character's exit, closes the door and switches that character to running.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BurstTire : MonoBehaviour 
{
	public Animation animation_;
	
	public string nameOfAnim;
	
	public bool isCharRequired;
	
	public Animation carDoorAnim;
	
	public Animation enemyCharAnim;

	public SWS.splineMove sMToBeStop;

	public delegate void EnemyCarAccident();
	public static event EnemyCarAccident OnEnemyCarAccident;
	
	public void HitTire()
	{
		sMToBeStop.Stop();
		animation_.Play(nameOfAnim);
		
		if(isCharRequired)
		{
			StartCoroutine(FurtherMechanism());
		}
		else
		{
			if(OnEnemyCarAccident != null)
				OnEnemyCarAccident();
		}
	}
	
	IEnumerator FurtherMechanism()
	{
		yield return new WaitForSeconds(5);
		carDoorAnim.Play("CriminalCarDoorOpenAnim");
		yield return new WaitForSeconds(1);
		enemyCharAnim.Play("ExitCar");
		yield return new WaitForSeconds(3.5f);
		carDoorAnim.Play("CriminalCarDoorCloseAnim");
		yield return new WaitForSeconds(1.5f);
		// The EnemyAI sits on the parent of the animated character, not on the character itself.
		enemyCharAnim.transform.parent.GetComponent<EnemyAI>().ChangeState(EnemyAI.State.run);
	}
}
