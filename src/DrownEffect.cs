/*
 * The first time the player enters the trigger, it records a game-over reason and flags the
 * session's level as failed.
 */
using UnityEngine;

public class DrownEffect : MonoBehaviour 
{
	bool once;
    void OnTriggerEnter(Collider other)
    {
		if(other.CompareTag("Player"))
		{
			if(!once)
			{
				once = true;
				
				SessionManager.gameOverReason = "You were supposed to Complete the task without getting into the river";
				SessionManager.isLevelFailed = true;
			}
		}
    }
}
