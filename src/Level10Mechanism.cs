/*
 * Kills each cop in copsArray in order, one every timeForDeath seconds from Start, through its
 * EnemyAI; with three cops and timeForDeath 5, the deaths fall at 5, 10 and 15 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Level10Mechanism : MonoBehaviour {
    public Transform[] copsArray;
    public float timeForDeath;

	// Use this for initialization
	void Start () {
        StartCoroutine(HandleLevelCoroutine());
    }

    IEnumerator HandleLevelCoroutine()
    {
        for(int i = 0; i < copsArray.Length; i++)
        {
            yield return new WaitForSeconds(timeForDeath);
            copsArray[i].GetComponent<EnemyAI>().DeathByEnemy();
        }
    }
}
