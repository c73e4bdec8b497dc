using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// An IEventSystemHandler, so ExecuteEvents can deliver LeftShift-button events here.
/// </summary>
public interface ILeftShiftButton : IEventSystemHandler
{
    void OnLeftShiftButton(PointerEventData pointerData);
}
