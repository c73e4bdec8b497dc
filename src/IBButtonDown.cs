/*
 * Event-system handler interface for a B-button down event with pointer data.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public interface IBButtonDown : IEventSystemHandler
{
    void OnBButtonDown(PointerEventData pointerData);
}
