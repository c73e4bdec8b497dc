using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// An IEventSystemHandler, so ExecuteEvents can deliver D-button events here.
/// </summary>
public interface IDButton : IEventSystemHandler
{
    void OnDButton(PointerEventData pointerData);
}
