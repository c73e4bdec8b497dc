using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// An IEventSystemHandler, so ExecuteEvents can deliver RightShift-button-up events here.
/// </summary>
public interface IRightShiftButtonUp : IEventSystemHandler
{
    void OnRightShiftButtonUp(PointerEventData pointerData);
}
