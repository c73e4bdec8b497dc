// Stand-in for the VR SDK's pointer input module: the controller's pointer, set by the host.
using UnityEngine;
using UnityEngine.EventSystems;

public class GvrPointerInputModule : BaseInputModule
{
    public static GameObject pointed;
    public static bool clickDown;
    public static bool clickHeld;

    private GameObject current;
    private PointerEventData pointerData = new PointerEventData();
    private ControllerInputModule controllerModule = new ControllerInputModule();

    /// <summary>
    /// The target and clicks come from these static fields, set from outside, whereas the SDK's
    /// module finds its target by raycasting from the pointer.
    /// </summary>
    public override void Process()
    {
        if (current != pointed)
        {
            ExecuteEvents.Execute(current, pointerData, ExecuteEvents.pointerExitHandler);
            current = pointed;
            ExecuteEvents.Execute(current, pointerData, ExecuteEvents.pointerEnterHandler);
        }
        if (clickDown)
        {
            clickDown = false;
            ExecuteEvents.Execute(current, pointerData, ExecuteEvents.pointerClickHandler);
        }
        if (clickHeld)
            ExecuteEvents.Execute(current, pointerData, ExecuteEvents.dragHandler);
        controllerModule.ControllerProcess(current, pointerData);
    }
}
