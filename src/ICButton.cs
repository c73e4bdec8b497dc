/*
 * Event-system handler interface for a C-button event with pointer data.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public interface ICButton : IEventSystemHandler
{
    void OnCButton(PointerEventData pointerData);
}
