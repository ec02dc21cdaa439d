/*
 * Controls the van scene. Start plays the door-close animations. StartVanNow hides the enemy,
 * closes the doors again and, after one second, starts the van's spline movement. If screenToLoad
 * is 0 and the van object is inactive, the chopper is hidden and the van is activated before it
 * moves. Otherwise the van just starts moving.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class VanRun : MonoBehaviour
{
    public GameObject VanHAndlerObject;
    public GameObject Enemy;
    public GameObject LeftDoor;
    public GameObject RightDoor;
    public string leftDoorOpenPrefix;
    public string leftDoorClosePrefix;
    public string rightDoorOpenPrefix;
    public string rightDoorClosePrefix;
    public GameObject chopper;


    /// <summary>
    /// Cached in Start. GetComponent also finds components on inactive objects, so the van can
    /// begin hidden.
    /// </summary>
    SWS.splineMove SM;
    // Use this for initialization
    void Start()
    {

        closeDoor();
        SM = VanHAndlerObject.GetComponent<SWS.splineMove>();
    }


    public void StartVanNow()
    {
        Enemy.SetActive(false);
        StartCoroutine(CloseDoor());
    }
    IEnumerator CloseDoor()
    {
        closeDoor();
        yield return new WaitForSeconds(1f);
        Debug.Log("working for van ");
        if (SessionManager.screenToLoad == 0 && !VanHAndlerObject.activeInHierarchy)
        {
            chopper.SetActive(false);
            VanHAndlerObject.SetActive(true);
            SM.StartMove();

        }
        else
        {
            SM.StartMove();
        }
    }
    public void OpenDoors()
    {

        LeftDoor.GetComponent<Animation>().Play(leftDoorOpenPrefix);
        RightDoor.GetComponent<Animation>().Play(rightDoorOpenPrefix);
    }

    void closeDoor()
    {
        LeftDoor.GetComponent<Animation>().Play(leftDoorClosePrefix);
        RightDoor.GetComponent<Animation>().Play(rightDoorClosePrefix);

    }

    /// <summary>
    /// Hides the object passed in and shows the chopper in its place.
    /// </summary>
    public void ShowRealChopper(GameObject obj)
    {

        obj.SetActive(false);
        chopper.SetActive(true);

    }
}
