/*
 * Plays the default animation on each assigned door, either at start when openDoors is set, or the
 * first time a Player-tagged collider enters.
 */
using UnityEngine;

public class DoorAnimation : MonoBehaviour 
{
	public GameObject door1;
	public GameObject door2;
	
	public bool openDoors = false;
	
	bool once;
	
	void Start()
	{
		if(openDoors)
		{
			OpenTheDoors();
		}
	}
	
	void OpenTheDoors()
	{
		if(door1)
		{
			door1.GetComponent<Animation>().Play();
		}
		
		if(door2)
		{
			door2.GetComponent<Animation>().Play();
		}
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(other.tag.Equals("Player"))
		{
			if(!once)
			{
				once = true;
				OpenTheDoors();
			}
		}
	}
}
