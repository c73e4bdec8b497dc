using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// An IEventSystemHandler, so ExecuteEvents can deliver LeftShift-button-up events here.
/// </summary>
public interface ILeftShiftButtonUp : IEventSystemHandler
{
    void OnLeftShiftButtonUp(PointerEventData pointerData);
}
