/*
 * Shows a smoothed frame time and frame rate in a UI Text on the same object, refreshed on each
 * GUI pass.
 */
using UnityEngine;


public class FPSDisplay : MonoBehaviour
{
	float deltaTime = 0.0f;
	
	
	void Update()
	{
		// Moves the average 10% toward each frame's time; for example, 16.7 ms followed by a 33.3
		// ms frame becomes about 18.4 ms.
		deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
	}
	
	void OnGUI()
	{
		int w = Screen.width, h = Screen.height;

		GUIStyle style = new GUIStyle();

		Rect rect = new Rect(0, 0, w, h * 2 / 100);
		style.alignment = TextAnchor.UpperLeft;
		style.fontSize = h * 2 / 100;
		style.normal.textColor = new Color (0.0f, 0.0f, 0.5f, 1.0f);
		
		float msec = deltaTime * 1000.0f;
		float fps = 1.0f / deltaTime;
		string text = string.Format("{0:0.0} ms ({1:0.} fps)", msec, fps);
		GetComponent<UnityEngine.UI.Text>().text = text;
	}
}
