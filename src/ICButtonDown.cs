/*
 * Event-system handler interface for a C-button down event with pointer data.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public interface ICButtonDown : IEventSystemHandler
{
    void OnCButtonDown(PointerEventData pointerData);
}
