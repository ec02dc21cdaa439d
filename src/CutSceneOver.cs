/*
 * Puts each listed enemy into the walk state and, if one is assigned, activates a further object.
 */
using UnityEngine;

public class CutSceneOver : MonoBehaviour 
{
	public EnemyAI[] enemyAI;
	
	public GameObject objToBeVisible;
	
	public void ResumeGame()
	{
		for(int i = 0; i < enemyAI.Length; i ++)
		{
            enemyAI[i].ChangeState(EnemyAI.State.walk);
        }
		if(objToBeVisible)
		{
			objToBeVisible.SetActive(true);
		}
	}
}
