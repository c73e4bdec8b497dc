using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// An IEventSystemHandler, so ExecuteEvents can deliver D-button-down events here.
/// </summary>
public interface IDButtonDown : IEventSystemHandler
{
    void OnDButtonDown(PointerEventData pointerData);
}
