/*
 * Event-system handler interface for a B-button event with pointer data.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public interface IBButton : IEventSystemHandler
{
    void OnBButton(PointerEventData pointerData);
}
