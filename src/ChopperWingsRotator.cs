/*
 * Spins the object about its up axis, raising the speed each frame from zero until it reaches
 * maxSpeed.
 */
using UnityEngine;

public class ChopperWingsRotator : MonoBehaviour 
{
	public float speed;
	public float maxSpeed;
	public float Increament;
	
	void Start()
	{
		speed = 0;
	}
	
	void Update () 
	{
		if(speed < maxSpeed)
			speed += Increament;
		
		transform.Rotate(Vector3.up * Time.deltaTime * speed);
	}
}
