/*
 * Lets a spline-moving enemy crouch at a waypoint for a set time. StopAtThisPointForSeconds starts
 * a coroutine that pauses the splineMove, sets the EnemyAI state to none, plays the sit clip and
 * waits delay. It then plays the stand clip, resumes movement 0.7 seconds later and switches to
 * the run clip 0.01 seconds after that.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SWS;
public class 	SWSExtensionSneak : MonoBehaviour {
    public splineMove sm;
    public EnemyAI enemyAI;
    public string sitPrefix;
    public string standPrefix;
    public bool IsHeadShot = false;
    // Use this for initialization
    void Start () {
        sm = gameObject.GetComponent<splineMove>();
        enemyAI = gameObject.GetComponent<EnemyAI>();
	}
	

	public void StopAtThisPointForSeconds(float delay)
    {
         StartCoroutine(waitBeforeRun(delay));
       
    }
    public void IdleANimation()
    {
        enemyAI.animation_.Stop();
    }
	IEnumerator waitBeforeRun(float delay)
    {
        sm.Pause();
        enemyAI.ChangeState(EnemyAI.State.none);
        // Every step re-checks for a headshot and for death, so an enemy killed partway through
        // stays paused and keeps its death animation instead of standing up or running on.
        if (!IsHeadShot && enemyAI.currentState != EnemyAI.State.death)
        {
            enemyAI.animation_.CrossFade(sitPrefix);
        }
        yield return new WaitForSeconds(delay);
        if (!IsHeadShot && enemyAI.currentState != EnemyAI.State.death)
        {
            enemyAI.animation_.CrossFade(standPrefix);
        }
        yield return new WaitForSeconds(0.7f);
        if (!IsHeadShot && enemyAI.currentState != EnemyAI.State.death)
        {
            sm.Resume();
        }
        yield return new WaitForSeconds(0.01f);
        if (!IsHeadShot && enemyAI.currentState != EnemyAI.State.death)
        {
            enemyAI.animation_.CrossFade(enemyAI.runPrefix);
        }
    }
}
