/*
 * Event-system handler for A-button down; GameScene implements it to count presses.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public interface IAButtonDown : IEventSystemHandler
{
    void OnAButtonDown(PointerEventData pointerData);
}
