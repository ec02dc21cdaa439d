/*
 * Spawns enemy vehicles in a coroutine, cycling through the enemies and paths arrays separately
 * and giving each spawned instance's first child's splineMove its path. Spawning repeats every
 * spawnTimeForNextEnemy seconds until currentEnemies reaches maxEnemies or escapeEnemies equals
 * maxEscapeEnemies. EnemyDied lowers the count and restarts the loop.
 */
using UnityEngine;
using System.Collections;
using SWS;

public class FreeMode : MonoBehaviour {

	public Transform[] enemies;
	public PathManager[] paths;
	public int enemyIndex;
	public int pathIndex;
	
	public int currentEnemies;
	public int maxEnemies;

	public int escapeEnemies;
	public int maxEscapeEnemies;
	
	public float spawnTimeForNextEnemy;

	Coroutine generateCo;

	void Start()
	{
		enemyIndex = pathIndex = 0;
	}
	
	public bool isGameFail()
	{
		if(escapeEnemies == maxEscapeEnemies - 1)
			return true;

		return false;
	}

	public void IncrementEscapeEnemies()
	{
		escapeEnemies++;
	}

	public void EnemyDied ()
	{
		currentEnemies --;

		GenerateEnemies();
	}

	public void GenerateEnemies ()
	{
		// Any running loop is stopped first, so two spawn loops never run at once.
		if(generateCo != null)
			StopCoroutine(generateCo);
		
		generateCo = StartCoroutine(GenerateThem());
	}

	IEnumerator GenerateThem ()
	{
		while(currentEnemies < maxEnemies && escapeEnemies != maxEscapeEnemies)
		{
			Transform car = Instantiate(enemies[enemyIndex]);
			car.GetChild(0).GetComponent<splineMove>().pathContainer = paths[pathIndex];
			enemyIndex ++;
			if(enemyIndex == enemies.Length)
				enemyIndex = 0;

			pathIndex++;
			if(pathIndex == paths.Length)
				pathIndex = 0;
			
			car.gameObject.SetActive(true);
			currentEnemies ++;
			yield return new WaitForSeconds(spawnTimeForNextEnemy);
		}
	}

}
