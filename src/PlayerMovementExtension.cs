/*
 * Provides player helpers tied to the FPS weapon setup. Start caches the current weapon behavior
 * from the PlayerWeapons component and the InputControl on this object. disableKinimatic then
 * passes Up to InputControl.moveForward, makes the player's rigidbody non-kinematic and
 * cross-fades the weapon animation to Ready.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SWS;

public class PlayerMovementExtension : MonoBehaviour {
    public GameObject FPSWeapons;
    PlayerWeapons playerWeapons_;
    WeaponBehavior weaponBehavior_;
    splineMove SM;
    InputControl IC;
	// Use this for initialization
	void Start () {
        playerWeapons_ = FPSWeapons.GetComponent<PlayerWeapons>();
        // The weapon behavior is read only once, so disableKinimatic animates whichever weapon was
        // current at Start.
        weaponBehavior_ = playerWeapons_.CurrentWeaponBehaviorComponent;
        IC = gameObject.GetComponent<InputControl>();
    }

    void Stop()
    {
        IC.moveForward("Up");
    }

    public void move()
    {
        Debug.Log("Move NOw in player movement extension ");
    }

    public void disableKinimatic()
    {
        IC.moveForward("Up");
        gameObject.GetComponent<Rigidbody>().isKinematic = false;
        weaponBehavior_.WeaponAnimationComponent.CrossFade("Ready");
    }
    public void ReadyAnim()
    {
        StartCoroutine(ready());
    }

    IEnumerator ready()
    {
        yield return new WaitForSeconds(5);
    }
    IEnumerator PauseSplineMove()
    {
        yield return new WaitForSeconds(0.2f);
        SM.Pause();
        Debug.Log("Paused ");
    }
}
