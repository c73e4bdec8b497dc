using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// An IEventSystemHandler, so ExecuteEvents can deliver RightShift-button events here.
/// </summary>
public interface IRightShiftButton : IEventSystemHandler
{
    void OnRightShiftButton(PointerEventData pointerData);
}
