using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// An IEventSystemHandler, so ExecuteEvents can deliver RightShift-button-down events here.
/// </summary>
public interface IRightShiftButtonDown : IEventSystemHandler
{
    void OnRightShiftButtonDown(PointerEventData pointerData);
}
