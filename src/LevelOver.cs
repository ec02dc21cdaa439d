/*
 * Fails the level when a Flesh-tagged collider whose name contains Deer enters the trigger,
 * storing the game-over message and then deactivating itself so only the first such entry counts.
 */
using UnityEngine;

public class LevelOver : MonoBehaviour {

    public bool once;

    void OnTriggerEnter(Collider other)
    {
        if(other.CompareTag("Flesh") && other.name.Contains("Deer"))
        {
            if (!once)
            {
                once = true;
                SessionManager.gameOverReason = "Badluck! Deer ran away.";
                SessionManager.isLevelFailed = true;
                gameObject.SetActive(false);
            }
        }
    }
}
