/*
 * In Awake, plays the splash movie full-screen, skippable by input, and shows the loading object;
 * Start then loads scene index 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class SplashHandler : MonoBehaviour {
    public GameObject loading;

    void Awake()
    {
		Handheld.PlayFullScreenMovie("BRAVAREN.mp4", Color.black, FullScreenMovieControlMode.CancelOnInput);
		loading.SetActive(true);
    }

    void Start()
    {
        SceneManager.LoadScene(1);
    }
}
