/*
 * Plays one of the clips death1 to death4 at random and destroys the object five seconds later.
 */
using UnityEngine;

public class Death : MonoBehaviour
{
	void Start()
	{
		int index = Random.Range(1,5);
		GetComponent<Animation>().Play("death" + index.ToString());
		Destroy(gameObject, 5);
	}
}
