/*
 * Event-system handler interface for a C-button up event with pointer data.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public interface ICButtonUp : IEventSystemHandler
{
    void OnCButtonUp(PointerEventData pointerData);
}
