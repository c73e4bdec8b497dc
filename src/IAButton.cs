/*
 * Event-system handler interface for an A-button event with pointer data.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public interface IAButton : IEventSystemHandler
{
    void OnAButton(PointerEventData pointerData);
}
