/*
 * Each frame casts a ray from the camera's screen center along its forward axis and reports
 * through OnSuccessiveEnemiesDetected whether the two nearest hits are both Flesh-tagged. Every
 * other case, including no hit, a single hit or a non-Flesh object in front, reports false. The
 * result is stored in isEnemiesDetected and sent every frame, not only when it changes.
 */
using System.Linq;
using UnityEngine;

public class SuccessiveEnemies : MonoBehaviour {
    public float DetectorLength = 20000f;
    public bool isEnemiesDetected;

    public delegate void SuccessiveEnemiesDetected(bool val);
    public static event SuccessiveEnemiesDetected OnSuccessiveEnemiesDetected;
    public Camera myCamera;
    void Start()
    {
        myCamera = GetComponent<Camera>();
    }
	void Update () 
    {
        // With a z of 0, the screen-center point lies at the camera's position for a perspective
        // camera; for a 1080-wide screen the x is 540.
        Vector3 origin = myCamera.ScreenToWorldPoint(new Vector3(Screen.width / 2, Screen.height / 2));
        // RaycastAll returns hits in no guaranteed order, so they are sorted by distance before
        // the two nearest are read.
        var hits = Physics.RaycastAll(origin, transform.forward, DetectorLength).OrderBy(h => h.distance).ToArray();
        Debug.DrawRay(transform.position, transform.forward * DetectorLength, Color.green);

        if(hits.Length == 0)
        {
            isEnemiesDetected = false;
        }
        else
        {
            RaycastHit hit = hits[0];
            if(hit.collider)
            {
                if(hit.collider.CompareTag("Flesh"))
                {
                    // For example, a ray passing through two enemies and then a wall gives Flesh
                    // for hits[0] and hits[1], so the result is true; a wall between the enemies
                    // makes hits[1] the wall, so the result is false. Two Flesh colliders on one
                    // character also count.
                    if(hits.Length > 1)
                    {
                        hit = hits[1];
                        if (hit.collider)
                        {
                            if (hit.collider.CompareTag("Flesh"))
                            {
                                isEnemiesDetected = true;
                                Debug.Log("Detected!");
                            }
                            else
                            {
                                isEnemiesDetected = false;
                            }
                        }
                        else
                        {
                            isEnemiesDetected = false;
                        }
                    }
                    else
                    {
                        isEnemiesDetected = false;
                    }
                }
                else
                {
                    isEnemiesDetected = false;
                }
            }
            else
            {
                isEnemiesDetected = false;
            }
        }

        if(OnSuccessiveEnemiesDetected != null)
        {
            OnSuccessiveEnemiesDetected(isEnemiesDetected);
        }
	}
}
