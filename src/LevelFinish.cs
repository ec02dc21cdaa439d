/*
 * Marks the level complete the first time a Player-tagged collider enters this trigger, then
 * deactivates the trigger object.
 */
using UnityEngine;

public class LevelFinish : MonoBehaviour {
    bool once;

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            if (!once)
            {
                once = true;
                SessionManager.isLevelComplete = true;
                gameObject.SetActive(false);
            }
        }
    }
}
