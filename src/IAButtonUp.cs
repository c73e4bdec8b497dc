/*
 * Event-system handler interface for an A-button up event with pointer data.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public interface IAButtonUp : IEventSystemHandler
{
    void OnAButtonUp(PointerEventData pointerData);
}
