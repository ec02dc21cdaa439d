/*
 * Drives a laser sight that sweeps between two aim points near the camera and catches the player
 * once those points meet. ResetTarget takes effect only on its first call: it detaches the laser,
 * parents the spawn-point group to the camera, aims at a random child and starts iTween moves that
 * pull each child to the group's local origin. Update then slerps the laser toward the current
 * target and swaps target whenever the aim comes within 0.1 units. Once children 0 and 1 share a
 * position, it flags the AI component or, lacking one, calls DeathByEnemy on the camera's EnemyAI.
 */
using UnityEngine;

public class LaserScopeCSharp : MonoBehaviour
{
    public AI AIComponent;
    public Transform mainCamTransform;
    public Transform PlayerHitSpawnPoints; 
    public Transform positionOfLaserHitting;
    LineRenderer lineRenderer;
    public float playerDistance;

    public float laserLookAtTargetSpeed = 0.4f;
    public float PlayerHitSpawnPointsConvergeSpeed = 20;
    bool rotation;
    public Transform targetSpawnPoint;

    bool isStarted = false;

    void Awake(){
        lineRenderer = transform.GetComponent<LineRenderer>();
        lineRenderer.enabled = false;
    }

	public void ResetTarget()
    {
        if(isStarted)
        {
            return;
        }
        else
        {
            isStarted = true;
        }
        transform.parent = null;
        lineRenderer.enabled = true;
        PlayerHitSpawnPoints.parent = mainCamTransform;
        PlayerHitSpawnPoints.localEulerAngles = Vector3.zero;
        PlayerHitSpawnPoints.localPosition = positionOfLaserHitting.localPosition;
        // Integer Random.Range excludes the upper bound, so any existing child can be the first
        // target.
        targetSpawnPoint = PlayerHitSpawnPoints.GetChild(Random.Range(0, PlayerHitSpawnPoints.childCount));
        transform.LookAt(targetSpawnPoint.position);
        rotation = true;
        for(int i = 0; i < PlayerHitSpawnPoints.childCount; i++)
        {
            // PlayerHitSpawnPointsConvergeSpeed is passed as the iTween time, so a larger value
            // means slower convergence; at 20 the children reach local zero after 20 seconds.
            iTween.MoveTo(PlayerHitSpawnPoints.GetChild(i).gameObject, iTween.Hash("position", Vector3.zero, "islocal", true, "time", PlayerHitSpawnPointsConvergeSpeed, "easetype", "linear"));
        }
	}

    // Update is called once per frame
    void Update()
    {
        if(rotation && targetSpawnPoint)
        {
            Quaternion lookRotation = Quaternion.LookRotation(targetSpawnPoint.position - transform.position);
            // Slerping by deltaTime times laserLookAtTargetSpeed closes only a small part of the
            // remaining angle each frame, so the laser trails behind the target.
            transform.rotation = Quaternion.Slerp(transform.rotation, lookRotation, Time.deltaTime * laserLookAtTargetSpeed);
            // This is a point on the laser's line at the target's range, and its distance from the
            // target is the aim error, roughly the range times the angular miss.
            Vector3 ray = transform.position + transform.forward * (Vector3.Distance(transform.position, targetSpawnPoint.position));
            playerDistance = Vector3.Distance(ray, targetSpawnPoint.position);
            if(playerDistance <= 0.1f)
            {
                // After the first random pick only children 0 and 1 are used: a target whose name
                // contains 1 is followed by child 1, and any other by child 0.
                if(targetSpawnPoint.name.Contains("1"))
                {
                    targetSpawnPoint = PlayerHitSpawnPoints.GetChild(1);
                }
                else
                {
                    targetSpawnPoint = PlayerHitSpawnPoints.GetChild(0);
                }
                // A distance of exactly zero is reached only once the iTween moves have brought
                // both children to local zero.
                if(Vector3.Distance(PlayerHitSpawnPoints.GetChild(0).position, PlayerHitSpawnPoints.GetChild(1).position) == 0)
                {
                    if(AIComponent)
                    {
                        AIComponent.isPlayerDetected = true;
                    }
                    else
                    {
                        mainCamTransform.GetComponent<EnemyAI>().DeathByEnemy();
                    }
                }
            }
        }
	}
}
