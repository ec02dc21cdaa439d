/*
 * Puts each child of friends at the local position and rotation of the child with the same index
 * under friendsPos, which needs at least as many children.
 */
using UnityEngine;

public class HasFriends : MonoBehaviour {

	public Transform friends;
	public Transform friendsPos;

	// Use this for initialization
	void Start () {
		for(int i=0; i<friends.childCount; i++)
		{
			friends.GetChild(i).localPosition = friendsPos.GetChild(i).localPosition;
			friends.GetChild(i).localEulerAngles = friendsPos.GetChild(i).localEulerAngles;
		}
	}
	
}
