/*
 * Deactivates its own object the first time a Player-tagged collider enters the trigger.
 */
using UnityEngine;

public class Checkpoint : MonoBehaviour 
{
	public bool once;
	
	void OnTriggerEnter(Collider other)
	{
		if(other.CompareTag("Player"))
		{
			if(!once)
			{
				once = true;
				gameObject.SetActive(false);
			}
		}
	}
}
