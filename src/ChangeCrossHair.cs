/*
 * Each frame casts a ray from the camera's screen centre along its forward direction and takes the
 * nearest hit that is not on layer 17. That hit is sorted by layer into enemy or civilian. A
 * counter counts the frames since the class last changed. The flag and the counter go out through
 * a static event every frame.
 */
using UnityEngine;
using System.Linq;

public class ChangeCrossHair : MonoBehaviour
{
    public delegate void ChangeCrossHair_(int val, bool isTarget);
    public static event ChangeCrossHair_ OnChangeCrossHair;
    public FPSPlayer fpsPlayer;
    public bool isEnemyDetected;
    public Camera myCamera;
    public int counter;
    public float DetectorLength = 20000f;

    void Start()
    {
        
        myCamera = GetComponent<Camera>();
    }

    void Update()
    {
        Vector3 point = myCamera.ScreenToWorldPoint(new Vector3(Screen.width / 2, Screen.height / 2, 0));

        // RaycastAll returns hits in no set order, so they are sorted by distance to make hits[0]
        // the nearest.
        var hits = Physics.RaycastAll(point, transform.forward, DetectorLength).OrderBy(h => h.distance).ToArray();
        if (hits.Length == 0)
        {
            // An empty ray clears the flag but leaves the counter as it was.
            isEnemyDetected = false;
        }
        else
        {
            var hit = hits[0];
            if(hit.collider)
            {
                if (hit.collider.gameObject.layer == 17)
                {
                    isEnemyDetected = false;

                    // Walks past a run of layer-17 hits to the first hit on another layer; hit
                    // keeps the last one examined.
                    for (int i = 1; i < hits.Length; ++i)
                    {
                        hit = hits[i];
                        if (hit.collider.gameObject.layer != 17)
                            break;
                    }
                }
                if (hit.collider.gameObject.layer == 13) // Criminal From Lab Area
                {
                    // Example: three frames on a civilian leave counter at 3. The next frame on
                    // layer 13 resets it to 0 and then adds 1.
                    if (!isEnemyDetected)
                        counter = 0;
                    isEnemyDetected = true;
                    counter += 1;
                }
                else if (hit.collider.gameObject.layer == 19) // Civilians
                {
                    if (isEnemyDetected)
                        counter = 0;
                    isEnemyDetected = false;
                    counter += 1;
                }
                else if(hit.collider.gameObject.layer == 10)
                {
                    // Layers not named in this chain leave both the flag and the counter
                    // unchanged.
                    isEnemyDetected = false;
                    counter = 0;
                }
            }
        }

        if (OnChangeCrossHair != null)
            OnChangeCrossHair(counter, isEnemyDetected);
     }
}
