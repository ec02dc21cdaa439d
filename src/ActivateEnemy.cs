/*
 * One-shot trigger: the first time a Player-tagged collider enters, every listed enemy is switched
 * on and this trigger object disables itself.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class ActivateEnemy : MonoBehaviour {

	public List<GameObject> enemies;
	bool once;

	void OnTriggerEnter(Collider other)
	{
		if (other.tag.Equals("Player") && !once) 
		{
			once = true;

			foreach (GameObject enemy in enemies) 
			{
				enemy.SetActive(true);
			}

			this.gameObject.SetActive(false);
		}
	}
}
