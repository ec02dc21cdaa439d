/*
 * Acts as a finish trigger that completes the level only when every checkpoint in checkpoints has
 * its once flag set. If a Player enters early, all checkpoints are reset and reactivated, and
 * showWarning then blocks further resets for 10 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class LevelFinishCheckpoint : MonoBehaviour
{
    public Checkpoint[] checkpoints;
    bool once;
    bool showWarning;

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player") && !once)
        {
            if (AreAllCheckpointsCleared())
            {
                once = true;
                SessionManager.isLevelComplete = true;
                gameObject.SetActive(false);
            }
            else
            {
                if (!showWarning)
                {
                    showWarning = true;
                    StartCoroutine(ResetShowWarning());
                    // Resetting means the player must pass every checkpoint again before the
                    // finish counts.
                    ResetCheckpointsStatus();
                }
            }
        }
    }

    /// <summary>
    /// Returns true for an empty array, so a finish with no checkpoints completes on the first
    /// entry.
    /// </summary>
    bool AreAllCheckpointsCleared()
    {
        for (int i = 0; i < checkpoints.Length; i++)
        {
            if (!checkpoints[i].once)
            {
                return false;
            }
        }
        return true;
    }

    IEnumerator ResetShowWarning()
    {
        yield return new WaitForSeconds(10);
        showWarning = false;
    }

    void ResetCheckpointsStatus()
    {
        for (int i = 0; i < checkpoints.Length; i++)
        {
            checkpoints[i].once = false;
            checkpoints[i].gameObject.SetActive(true);
        }
    }
}
