using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// An IEventSystemHandler, so ExecuteEvents can deliver LeftShift-button-down events here.
/// </summary>
public interface ILeftShiftButtonDown : IEventSystemHandler
{
    void OnLeftShiftButtonDown(PointerEventData pointerData);
}
