using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LaunchScene : MonoBehaviour {

	// Use this for initialization
	void Start () {
		StartCoroutine(LoadSceneRequest());
	}

	/// <summary>
	/// Loads scene 0 in the background and holds activation, so the current scene stays for at
	/// least five seconds even if loading finishes early.
	/// </summary>
	IEnumerator LoadSceneRequest()
	{
		// The Application loads the Scene in the background as the current Scene runs.
		async = Application.LoadLevelAsync(0);
		async.allowSceneActivation = false;
		yield return new WaitForSeconds(5);
		LoadScene();
	}

	AsyncOperation async;

	void LoadScene()
	{
		async.allowSceneActivation = true;
	}
}
