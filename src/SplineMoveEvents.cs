/*
 * Turns a spline-moving object's arrival at the end of its path into a game outcome. Depending on
 * the method called, it sets the SessionManager failure state, raises one of the static events for
 * outside listeners, switches the EnemyAI to idle, or activates objToBeActive after a delay. Each
 * event is raised only when it has subscribers.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SplineMoveEvents : MonoBehaviour {
    public GameObject objToBeActive;
    public bool shouldDestroy;

    public delegate void LevelFailed();
    public delegate void FadeScreen(float t);
    public delegate void CriminalsEscaped();
    public delegate void Blast();
    public delegate void PhoneCall(MonoBehaviour obj);
    public delegate void FreeModeEnemyEscaped();


    public static event LevelFailed OnLevelFailed;
    public static event FadeScreen OnFadeScreen;
    public static event CriminalsEscaped OnCriminalsEscaped;
    public static event Blast OnBlast;
    public static event PhoneCall OnPhoneCall;

    public static event FreeModeEnemyEscaped OnFreeModeEnemyEscaped;

    public void ReachedAtEndPoint_LevelFail()
    {
        // The failure flags are set before the event, so listeners already see isLevelFailed and
        // the reason.
        SessionManager.isLevelFailed = true;
        SessionManager.gameOverReason = "Monster Escaped!";
        if(OnLevelFailed != null)
        {
            OnLevelFailed();
        }
    }

    public void ReachedAtEndPoint_CallForBombBlast()
    {
        if (OnPhoneCall != null)
        {
            // Passes this component, so listeners know which object made the call.
            OnPhoneCall(this);
        }
        if(objToBeActive)
        {
            StartCoroutine(ActivateObject());
        }
    }

    IEnumerator ActivateObject()
    {
        yield return new WaitForSeconds(3);
        objToBeActive.SetActive(true);
    }

    public void ReachedAtEndPoint_CriminalActivated()
    {
        if (objToBeActive)
        {
            StartCoroutine(ActivateCriminal());
        }
    }

    IEnumerator ActivateCriminal()
    {
        if (OnFadeScreen != null)
        {
            // The object is activated 1 second after the fade request, while the fade is still
            // running.
            OnFadeScreen(2);
        }
        yield return new WaitForSeconds(1f);
        objToBeActive.SetActive(true);
        if (shouldDestroy)
        {
            // shouldDestroy only deactivates this object; it does not destroy it.
            gameObject.SetActive(false);
        }
    }

    public void ReachedAtEndPoint_CriminalsEscaped()
    {
        if(OnCriminalsEscaped != null)
        {
            OnCriminalsEscaped();
        }
    }

    public void ReachedAtEndPoint_Blast()
    {
        if (OnBlast != null)
        {
            OnBlast();
        }
    }

    public void ReachedAtEndPoint_Idle()
    {
        GetComponent<EnemyAI>().ChangeState(EnemyAI.State.idle);
    }

    public void ReachedAtEndPoint_FreeMode()
    {
        if(OnFreeModeEnemyEscaped != null)
        {
            OnFreeModeEnemyEscaped();
        }
        // The event fires first, and destroying the parent then removes this object together with
        // its siblings.
        Destroy(transform.parent.gameObject);
    }
}
