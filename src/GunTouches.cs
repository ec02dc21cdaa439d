/*
 * Tracks touch state from GSFPSTouchesHandler events: a touch start sets isTouched, each move
 * stores the latest position in myTouch, and a touch end clears both. It is subscribed only while
 * enabled, so a disabled object receives no touches.
 */
using UnityEngine;

public class GunTouches : MonoBehaviour {

	public float rotationSpeedFactor;
	public Vector2 myTouch = new Vector2(0, 0);
	public bool isTouched = false;
	
	void OnEnable() 
	{
		Debug.Log("GunTouches => OnEnable ()");
		GSFPSTouchesHandler.onTouchBeginEvent += OnTouchBegin;
		GSFPSTouchesHandler.onTouchMovEvent += OnTouchMove;
		GSFPSTouchesHandler.onTouchEndEvent += OnTouchEnd;
	}
	void OnDisable() 
	{
		Debug.Log("GunTouches => OnDisable ()");
		GSFPSTouchesHandler.onTouchBeginEvent -= OnTouchBegin;
		GSFPSTouchesHandler.onTouchMovEvent -= OnTouchMove;
		GSFPSTouchesHandler.onTouchEndEvent -= OnTouchEnd;
	}

	void OnTouchBegin(Vector2 touch)
	{
		isTouched = true;
	}
	
	void OnTouchMove(Vector2 touch)
	{
		myTouch = touch;
		Debug.Log(myTouch.x + " ");
	}
	
	void OnTouchEnd(Vector2 touch)
	{
		isTouched = false;
		myTouch = new Vector2(0, 0);
	}

}
