/*
 * Acts as the switchboard for a level's enemies, crowd and props. While enabled it listens to the
 * alert and hostage events and re-raises them as OnAlertTarget with the specific Transform
 * concerned, so listeners can react per object. AlertEnemies runs once per instance: it broadcasts
 * each simple enemy (unless isMonsterInSimpleEnemies is set) and each crowd member, and widens
 * every NPC's ranges. SlowDown pauses or resumes movement and animation speed, Blast and
 * KillOtherEnemy end enemies by death clip or by damage, and TurnOnEnemies activates enemy parents
 * one per second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SWS;

public class LevelController : MonoBehaviour {
    public Transform[] simpleEnemies;
    public AI[] npcEnemies;
    public Transform[] crowd;
    public Transform[] otherProps;
    public bool isAlerted;
    public bool isMonsterInSimpleEnemies;

    public delegate void AlertTarget(Transform parent_);
    public static event AlertTarget OnAlertTarget;
    public Transform hostage;
    public Transform enemy;

    /// <summary>
    /// Subscribing here and removing the same handlers in OnDisable keeps the static events from
    /// calling into this instance once it is disabled.
    /// </summary>
    void OnEnable()
    {
        global::AlertEnemies.OnEnemiesAlerted += AlertEnemies;
        EnemyManager.OnAlertHostage += AlertHostage;
        EnemyManager.OnAlertHostageVillan += AlertEnemy;
    }

    void OnDisable()
    {
        global::AlertEnemies.OnEnemiesAlerted -= AlertEnemies;
        EnemyManager.OnAlertHostage -= AlertHostage;
        EnemyManager.OnAlertHostageVillan -= AlertEnemy;
    }

    public void AlertEnemies()
    {
        // isAlerted blocks repeated alerts; this class never resets it, so later alert events do
        // nothing.
        if(isAlerted)
        {
            return;
        }
        else
        {
            isAlerted = true;
        }
        
        for(int i = 0; i < simpleEnemies.Length; i++)
        {
            // The listener check also means every simple enemy is skipped when nobody is
            // subscribed.
            if(OnAlertTarget != null && !isMonsterInSimpleEnemies)
            {
                OnAlertTarget(simpleEnemies[i]);
            }
        }
        for(int i = 0; i < npcEnemies.Length; i++)
        {
            // A value of 100000000 puts the player within listen, attack and shoot range
            // practically anywhere in the level.
            npcEnemies[i].listenRange = 100000000;
            npcEnemies[i].attackRange = 100000000;
            npcEnemies[i].shootRange = 100000000;
        }
        for(int i = 0; i < crowd.Length; i++)
        {
            if(OnAlertTarget != null)
            {
                OnAlertTarget(crowd[i]);
            }
        }
    }

    public void SlowDown(float val)
    {
        for (int i = 0; i < simpleEnemies.Length; i++)
        {
            if(simpleEnemies[i])
            {
                // Only exactly 1 resumes; any other value, such as 0.5, pauses spline movement
                // while the animation speed below is still set to that value.
                if(val == 1)
                {
                    simpleEnemies[i].GetComponent<splineMove>().Resume();
                }
                else
                {
                    simpleEnemies[i].GetComponent<splineMove>().Pause();
                }
                string currentAnimationName = simpleEnemies[i].GetComponent<EnemyAI>().GetCurrentAnimationName();
                // Clips whose names contain a space keep their speed unchanged; the pause or
                // resume above has already been applied.
                if (currentAnimationName.Contains(" "))
                {
                    continue;
                }
                simpleEnemies[i].GetComponent<EnemyAI>().animation_[currentAnimationName].speed = val;
            }
        }
        for (int i = 0; i < npcEnemies.Length; i++)
        {
            if (npcEnemies[i])
            {
                // NPC enemies only have their agent stopped or resumed, and their animation speed
                // is left alone.
                if (val == 1)
                {
                    npcEnemies[i].agent.Resume();
                }
                else
                {
                    npcEnemies[i].agent.Stop();
                }
            }
        }
        for (int i = 0; i < crowd.Length; i++)
        {
            if (crowd[i])
            {
                if (val == 1)
                {
                    crowd[i].GetComponent<splineMove>().Resume();
                }
                else
                {
                    crowd[i].GetComponent<splineMove>().Pause();
                }
                string currentAnimationName = crowd[i].GetComponent<EnemyAI>().GetCurrentAnimationName();
                if (currentAnimationName.Contains(" "))
                {
                    continue;
                }
                crowd[i].GetComponent<EnemyAI>().animation_[currentAnimationName].speed = val;
            }
        }
        // Props only have their spline movement toggled.
        for (int i = 0; i < otherProps.Length; i++)
        {
            if (otherProps[i])
            {
                if (val == 1)
                {
                    otherProps[i].GetComponent<splineMove>().Resume();
                }
                else
                {
                    otherProps[i].GetComponent<splineMove>().Pause();
                }
            }
        }
    }

    public void TurnOnEnemies()
    {
        StartCoroutine(TurnOnEnemiesCoroutine());
    }

    IEnumerator TurnOnEnemiesCoroutine()
    {
        for (int i = 0; i < simpleEnemies.Length; i++)
        {
            // This activates the enemy's parent, and the wait comes after each activation; with
            // four enemies, the last parent appears about three seconds after the call.
            simpleEnemies[i].parent.gameObject.SetActive(true);
			yield return new WaitForSeconds(1);
        }
    }

    /// <summary>
    /// Re-raises the hostage alert with the hostage Transform as the argument; nothing happens when
    /// there are no listeners.
    /// </summary>
    public void AlertHostage()
    {
        if(OnAlertTarget != null)
        {
            OnAlertTarget(hostage);
        }
    }

    public void AlertEnemy()
    {
        if(OnAlertTarget != null)
        {
            OnAlertTarget(enemy);
        }
    }

    /// <summary>
    /// Plays each enemy's death clip named by deathPrefix and halts spline movement where a
    /// splineMove exists; null or destroyed entries are skipped.
    /// </summary>
    public void Blast()
    {
        for (int i = 0; i < simpleEnemies.Length; i++)
        {
            if(simpleEnemies[i])
            {
                simpleEnemies[i].GetComponent<EnemyAI>().animation_.Play(simpleEnemies[i].GetComponent<EnemyAI>().deathPrefix);
                if(simpleEnemies[i].GetComponent<splineMove>())
                {
                    simpleEnemies[i].GetComponent<splineMove>().Stop();
                }
            }
        }
        for (int i = 0; i < crowd.Length; i++)
        {
            if (crowd[i])
            {
                crowd[i].GetComponent<EnemyAI>().animation_.Play(crowd[i].GetComponent<EnemyAI>().deathPrefix);
                if (crowd[i].GetComponent<splineMove>())
                {
                    crowd[i].GetComponent<splineMove>().Stop();
                }
            }
        }
    }

    public void KillOtherEnemy()
    {
        for (int i = 0; i < npcEnemies.Length; i++)
        {
            if (npcEnemies[i])
            {
                Debug.Log("Yes " + i);
                // Applies 100 damage through the first DamageManager in the NPC's children,
                // passing the main camera's position.
                npcEnemies[i].gameObject.GetComponentInChildren<DamageManager>().ApplyDamage(100, Vector3.zero, Camera.main.transform.position, null, true, false, null, 0);
            }
        }
    }
}
