/*
 * Spins the object each frame by rot scaled by speed in degrees per second, which keeps the spin
 * independent of frame rate.
 */
using UnityEngine;

public class Rotate : MonoBehaviour {

    public Vector3 rot;
    public float speed;
	void Update () {
        transform.Rotate(rot * speed * Time.deltaTime);   
	}
}
