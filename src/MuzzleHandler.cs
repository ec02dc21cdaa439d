/*
 * Flashes a muzzle mesh in a loop when shouldShow is set: every timeInShowingMuzzle seconds the
 * flash turns on for 0.1 seconds. StopMuzzle ends the loop and hides the flash.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MuzzleHandler : MonoBehaviour {
    public MeshRenderer muzzleFlash;
    public bool shouldShow;
    public float timeInShowingMuzzle;
    Coroutine muzzleCo;

	// Use this for initialization
	void Start () {
        muzzleFlash.enabled = false;
        if(shouldShow)
        {
            muzzleCo = StartCoroutine(ShowMuzzleCoroutine());
        }
	}

    void SetMuzzle_()
    {
        muzzleFlash.enabled = !muzzleFlash.enabled;
    }

	IEnumerator ShowMuzzleCoroutine()
	{
		while (true)
		{
            // Each cycle lasts timeInShowingMuzzle plus 0.1 seconds; with 0.5 the flash appears
            // every 0.6 seconds.
            yield return new WaitForSeconds(timeInShowingMuzzle);
            muzzleFlash.enabled = true;
			yield return new WaitForSeconds(0.1f);
			muzzleFlash.enabled = false;
		}
	}
	
    public void StopMuzzle()
    {
        // muzzleCo stays null when shouldShow was false at Start, and in that case StopMuzzle only
        // hides the flash.
        if(muzzleCo != null)
        {
            StopCoroutine(muzzleCo);
        }
		muzzleFlash.enabled = false;
	}
}
