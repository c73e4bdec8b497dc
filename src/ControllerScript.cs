/*
 * Marks one GameObject as the controller target and sends it A to D key events whenever the static
 * Process is called. Start stores the object in the static controller property and subscribes one
 * handler to both Flag events; either event destroys this component. isActive is shared by all
 * instances, follows enable and disable, and gates Process, so the last instance to change state
 * decides it. Process runs the same down, held and up chains as ControllerInputModule, but against
 * controller instead of a passed object.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ControllerScript : MonoBehaviour
{
    public static PointerEventData datapointer { get; set; }

    /// <summary>
    /// Starts false, so Process does nothing until some instance is enabled.
    /// </summary>
    public static bool isActive = false;

    /// <summary>
    /// Each Start overwrites this, so with several instances the last one started receives the
    /// events.
    /// </summary>
    public static GameObject controller { get; set; }

    private bool thisTeam;

    void Start()
    {
        isActive = true;
        controller = gameObject;
        // Subscribing in Start, not OnEnable, means a disable and enable cycle neither adds nor
        // removes handlers; they are removed only in OnDestroy.
        Flag.OnFlagCaptured += OnFlagCapturedAndReachedGoal;
        Flag.OnFlagReachedGoal += OnFlagCapturedAndReachedGoal;
    }

    void OnDisable()
    {
        Debug.Log("nagdisable mula sa controller script");
        // Clears the shared flag even if another ControllerScript is still enabled, which stops
        // events to controller for all of them.
        isActive = false;
    }

    void OnEnable()
    {
        Debug.Log("nagenable mula sa controller script");
        isActive = true;
    }

    void OnDestroy()
    {
        Debug.Log("nadestroy mula sa controller script");
        // The events are accessed through the Flag type, so without these removals a destroyed
        // component would stay subscribed and keep being invoked.
        Flag.OnFlagCaptured -= OnFlagCapturedAndReachedGoal;
        Flag.OnFlagReachedGoal -= OnFlagCapturedAndReachedGoal;
    }

    void OnFlagCapturedAndReachedGoal(bool flagTeam)
    {
        // The flagTeam argument is ignored, so either event for any team removes the component but
        // not its GameObject. Unity then runs OnDisable, which clears isActive, and OnDestroy,
        // which unsubscribes.
        Destroy(GetComponent<ControllerScript>());
    }

    public static void Process(PointerEventData pointerData)
    {
        // After any instance is disabled or destroyed, no events reach controller until an
        // instance is enabled again.
        if (!isActive)
        {
            return;
        }

        // Among keys pressed this frame, A wins over B, B over C, and C over D; only the winner's
        // handler is invoked.
        if (Input.GetKeyDown(InputComponents.A_Key()))
        {
            if (ExecuteEvents.CanHandleEvent<IAButtonDown>(controller))
            {
                ExecuteEvents.Execute(controller, pointerData, ControllerEventExecuter.AButtonDownHandler);
            }
        }
        else if (Input.GetKeyDown(InputComponents.B_Key()))
        {
            if (ExecuteEvents.CanHandleEvent<IBButtonDown>(controller))
            {
                ExecuteEvents.Execute(controller, pointerData, ControllerEventExecuter.BButtonDownHandler);
            }
        }
        else if (Input.GetKeyDown(InputComponents.C_Key()))
        {
            if (ExecuteEvents.CanHandleEvent<ICButtonDown>(controller))
            {
                ExecuteEvents.Execute(controller, pointerData, ControllerEventExecuter.CButtonDownHandler);
            }
        }
        else if ((Input.GetKeyDown(InputComponents.D_Key())))
        {
            if (ExecuteEvents.CanHandleEvent<IDButtonDown>(controller))
            {
                ExecuteEvents.Execute(controller, pointerData, ControllerEventExecuter.DButtonDownHandler);
            }
        }

      



        if (Input.GetKey(InputComponents.A_Key()))
        {
            if (ExecuteEvents.CanHandleEvent<IAButton>(controller))
            {
                ExecuteEvents.Execute(controller, pointerData, ControllerEventExecuter.AButtonHandler);
            }
        }
        else if (Input.GetKey(InputComponents.B_Key()))
        {
            if (ExecuteEvents.CanHandleEvent<IBButton>(controller))
            {
                ExecuteEvents.Execute(controller, pointerData, ControllerEventExecuter.BButtonHandler);
            }
        }
        else if (Input.GetKey(InputComponents.C_Key()))
        {
            if (ExecuteEvents.CanHandleEvent<ICButton>(controller))
            {
                ExecuteEvents.Execute(controller, pointerData, ControllerEventExecuter.CButtonHandler);
            }
        }
        else if ((Input.GetKey(InputComponents.D_Key())))
        {
            if (ExecuteEvents.CanHandleEvent<IDButton>(controller))
            {
                ExecuteEvents.Execute(controller, pointerData, ControllerEventExecuter.DButtonHandler);
            }
        }




        // Release events follow the same first-match order and are checked even when a held event
        // already fired this frame.
        if (Input.GetKeyUp(InputComponents.A_Key()))
        {
            if (ExecuteEvents.CanHandleEvent<IAButtonUp>(controller))
            {
                ExecuteEvents.Execute(controller, pointerData, ControllerEventExecuter.AButtonUpHandler);
            }
        }
        else if (Input.GetKeyUp(InputComponents.B_Key()))
        {
            if (ExecuteEvents.CanHandleEvent<IBButtonUp>(controller))
            {
                ExecuteEvents.Execute(controller, pointerData, ControllerEventExecuter.BButtonUpHandler);
            }
        }
        else if (Input.GetKeyUp(InputComponents.C_Key()))
        {
            if (ExecuteEvents.CanHandleEvent<ICButtonUp>(controller))
            {
                ExecuteEvents.Execute(controller, pointerData, ControllerEventExecuter.CButtonUpHandler);
            }
        }
        else if ((Input.GetKeyUp(InputComponents.D_Key())))
        {
            if (ExecuteEvents.CanHandleEvent<IDButtonUp>(controller))
            {
                ExecuteEvents.Execute(controller, pointerData, ControllerEventExecuter.DButtonUpHandler);
            }
        }
    }
}
