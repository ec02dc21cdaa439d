/*
 * Hands out meat objects in array order: index starts at -1, so the first GetMeat call returns
 * meat[0] and the next returns meat[1].
 */
using UnityEngine;

public class ObjectArray : MonoBehaviour {

    public GameObject[] meat;
    public int index = -1;

    public GameObject GetMeat()
    {
        index++;
        return meat[index];
    }
}
