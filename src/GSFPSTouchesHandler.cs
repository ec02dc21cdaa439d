/*
 * Relays drag begin, move and end on this object as static events carrying the pointer's screen
 * position, shared by every instance.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class GSFPSTouchesHandler : EventTrigger {
    public static event TouchDelegate onTouchBeginEvent;
    public static event TouchDelegate onTouchMovEvent;
    public static event TouchDelegate onTouchEndEvent;
    public override void OnBeginDrag(PointerEventData data) {
        // The local copy keeps a listener that unsubscribes between the null check and the call
        // from causing a null invocation.
        var handler = onTouchBeginEvent;
        if (handler != null) {
            handler(data.position);
        }
    }
    public override void OnDrag(PointerEventData data) {
        var handler = onTouchMovEvent;
        if (handler != null) {
            handler(data.position);
        }
    }
    public override void OnEndDrag(PointerEventData data) {
        var handler = onTouchEndEvent;
        if (handler != null) {
            handler(data.position);
        }
    }
    public delegate void TouchDelegate(Vector2 touch);
}
