/*
 * A two-shot cut scene runs on start. The camera takes the first marker's pose and waits time1,
 * then a two-second fade is requested and the camera moves to the second marker. After time2,
 * another fade is requested, the finished event is raised and the object disables itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CutSceneHandler : MonoBehaviour
{
    public delegate void ShowLevelLoadFade(float time);
    public static event ShowLevelLoadFade OnShowLevelLoadFade;

    public delegate void CutSceneFinished();
    public static event CutSceneFinished OnCutSceneFinished;

    public Transform cutSceneCamera;

    public float time1;
    public float time2;

    public Transform cameraCoordinates1;

    public Transform cameraCoordinates2;

    // Use this for initialization
    void Start()
    {
        StartCoroutine(ShowCutScene());
    }

    IEnumerator ShowCutScene()
    {
        // Copies local values, so the camera only matches a marker's pose when both share the same
        // parent.
        cutSceneCamera.localPosition = cameraCoordinates1.localPosition;
        cutSceneCamera.localEulerAngles = cameraCoordinates1.localEulerAngles;

        yield return new WaitForSeconds(time1);

        if (OnShowLevelLoadFade != null)
            OnShowLevelLoadFade(2);

        cutSceneCamera.localPosition = cameraCoordinates2.localPosition;
        cutSceneCamera.localEulerAngles = cameraCoordinates2.localEulerAngles;

        yield return new WaitForSeconds(time2);

        if (OnShowLevelLoadFade != null)
            OnShowLevelLoadFade(2);
        if (OnCutSceneFinished != null)
            OnCutSceneFinished();
        // Disabling the object stops its coroutines; this is already the coroutine's last step.
        gameObject.SetActive(false);
    }
}
