/*
 * Acts as a one-shot pickup for a Player-tagged collider: it either reveals objToBeVisible or,
 * when none is assigned, raises OnFoodEaten, then deactivates itself.
 */
using UnityEngine;

public class PickUp : MonoBehaviour {
    public GameObject objToBeVisible;
    public delegate void FoodEaten();
    public static event FoodEaten OnFoodEaten;
    bool once;

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            if(!once)
            {
                once = true;
                if (objToBeVisible)
                {
                    objToBeVisible.SetActive(true);
                }
                else
                {
                    OnFoodEaten();
                }
                gameObject.SetActive(false);
            }

        }
    }
}
