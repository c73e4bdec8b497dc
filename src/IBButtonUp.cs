/*
 * Event-system handler interface for a B-button up event with pointer data.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public interface IBButtonUp : IEventSystemHandler
{
    void OnBButtonUp(PointerEventData pointerData);
}
