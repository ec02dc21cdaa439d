/*
 * Empty MonoBehaviour with no members; it adds no behavior to its GameObject.
 */
using UnityEngine;
using OneSignalPush.MiniJSON;
using Heyzap;

public class Menus : MonoBehaviour {

}
