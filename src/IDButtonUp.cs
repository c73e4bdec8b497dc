using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// An IEventSystemHandler, so ExecuteEvents can deliver D-button-up events here.
/// </summary>
public interface IDButtonUp : IEventSystemHandler
{
    void OnDButtonUp(PointerEventData pointerData);
}
