/*
 * Sends A to D key events to a given GameObject, after first letting ControllerScript.Process send
 * the same keys to the controller object. It checks three phases in order: just pressed, held,
 * then just released. Each phase reads the bindings from InputComponents, and within a phase only
 * the first matching key in A, B, C, D order fires. A handler runs only if the target itself has a
 * component for that phase's interface. Call it once per frame, because GetKeyDown and GetKeyUp
 * are true only on the frame of the change.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ControllerInputModule
{
    public ControllerInputModule()
    {
    }

    public void ControllerProcess(GameObject currentObject, PointerEventData pointerData)
    {
        // Because this runs first, the controller object receives its events before currentObject
        // does; when ControllerScript is inactive the call returns at once.
        ControllerScript.Process(pointerData);

        // The else-if chain means that when A and B both go down on one frame, only A's down event
        // is sent. If A is held and B is tapped, B's down still fires, since GetKeyDown(A) is
        // false that frame, but the held phase below sends only A.
        if (Input.GetKeyDown(InputComponents.A_Key()))
        {
            // CanHandleEvent looks only at currentObject's own components, so a handler on a
            // parent or child object is not reached.
            if (ExecuteEvents.CanHandleEvent<IAButtonDown>(currentObject))
            {
                ExecuteEvents.Execute(currentObject, pointerData, ControllerEventExecuter.AButtonDownHandler);
            }
        }
        else if (Input.GetKeyDown(InputComponents.B_Key()))
        {
            if (ExecuteEvents.CanHandleEvent<IBButtonDown>(currentObject))
            {
                ExecuteEvents.Execute(currentObject, pointerData, ControllerEventExecuter.BButtonDownHandler);
            }
        }
        else if (Input.GetKeyDown(InputComponents.C_Key()))
        {
            if (ExecuteEvents.CanHandleEvent<ICButtonDown>(currentObject))
            {
                ExecuteEvents.Execute(currentObject, pointerData, ControllerEventExecuter.CButtonDownHandler);
            }
        }
        else if ((Input.GetKeyDown(InputComponents.D_Key())))
        {
            if (ExecuteEvents.CanHandleEvent<IDButtonDown>(currentObject))
            {
                ExecuteEvents.Execute(currentObject, pointerData, ControllerEventExecuter.DButtonDownHandler);
            }
        }

        

        if (Input.GetKey(InputComponents.A_Key()))
        {
            if (ExecuteEvents.CanHandleEvent<IAButton>(currentObject))
            {
                ExecuteEvents.Execute(currentObject, pointerData, ControllerEventExecuter.AButtonHandler);
            }
        }
        else if (Input.GetKey(InputComponents.B_Key()))
        {
            if (ExecuteEvents.CanHandleEvent<IBButton>(currentObject))
            {
                ExecuteEvents.Execute(currentObject, pointerData, ControllerEventExecuter.BButtonHandler);
            }
        }
        else if (Input.GetKey(InputComponents.C_Key()))
        {
            if (ExecuteEvents.CanHandleEvent<ICButton>(currentObject))
            {
                ExecuteEvents.Execute(currentObject, pointerData, ControllerEventExecuter.CButtonHandler);
            }
        }
        else if ((Input.GetKey(InputComponents.D_Key())))
        {
            if (ExecuteEvents.CanHandleEvent<IDButton>(currentObject))
            {
                ExecuteEvents.Execute(currentObject, pointerData, ControllerEventExecuter.DButtonHandler);
            }
        }


        // The release chain is independent of the press and held chains, so on a frame where a key
        // reports both down and up, both events are sent.
        if (Input.GetKeyUp(InputComponents.A_Key()))
        {
            if (ExecuteEvents.CanHandleEvent<IAButtonUp>(currentObject))
            {
                ExecuteEvents.Execute(currentObject, pointerData, ControllerEventExecuter.AButtonUpHandler);
            }
        }
        else if (Input.GetKeyUp(InputComponents.B_Key()))
        {
            if (ExecuteEvents.CanHandleEvent<IBButtonUp>(currentObject))
            {
                ExecuteEvents.Execute(currentObject, pointerData, ControllerEventExecuter.BButtonUpHandler);
            }
        }
        else if (Input.GetKeyUp(InputComponents.C_Key()))
        {
            if (ExecuteEvents.CanHandleEvent<ICButtonUp>(currentObject))
            {
                ExecuteEvents.Execute(currentObject, pointerData, ControllerEventExecuter.CButtonUpHandler);
            }
        }
        else if ((Input.GetKeyUp(InputComponents.D_Key())))
        {
            if (ExecuteEvents.CanHandleEvent<IDButtonUp>(currentObject))
            {
                ExecuteEvents.Execute(currentObject, pointerData, ControllerEventExecuter.DButtonUpHandler);
            }
        }
    }
}
