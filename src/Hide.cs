/*
 * Deactivates the object once HideIt has been called maxCount times, then resets the count.
 */
using UnityEngine;

public class Hide : MonoBehaviour {

	int count = 0;
	public int maxCount; 
	
	public void HideIt ()
	{
		count++;
		if(count == maxCount)
		{
			gameObject.SetActive(false);
			count = 0;
		}
	}
}
