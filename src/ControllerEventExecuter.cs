/// controllermanager does the events on what to do when the buttons are pressed. Just call the ControllerHandler on
/// a script that wants to be called by the controller and this script will determine who to call by the button pressed
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

/// <summary>
/// Supplies one cached ExecuteEvents.EventFunction delegate for each button interface and press
/// phase (held, down, up), covering A, B, C, D, left shift and right shift. Callers pass these
/// delegates to ExecuteEvents.Execute, usually after a CanHandleEvent check. Each delegate points
/// at an Execute overload, and the overload is picked by the handler interface type in the field's
/// declared type. When the event system invokes a delegate, the overload converts the BaseEventData
/// to PointerEventData and calls the matching On…Button method on each handler. The class holds no
/// other state, so any order of access works.
/// </summary>
public static class ControllerEventExecuter
{
    /// <summary>
    /// Assigning the method group to a field of this delegate type makes the compiler choose the
    /// Execute overload whose first parameter is IAButton. Storing it once lets every dispatch
    /// reuse one delegate instance instead of creating a new one per call.
    /// </summary>
    private static readonly ExecuteEvents.EventFunction<IAButton> AButtonHandlerFunction = Execute;

    /// <summary>
    /// Pass this with a target GameObject to ExecuteEvents.Execute; the event system gathers that
    /// object's components implementing IAButton and invokes the delegate once for each.
    /// </summary>
    public static ExecuteEvents.EventFunction<IAButton> AButtonHandler
    {
        get { return AButtonHandlerFunction; }
    }

    /// <summary>
    /// ValidateEventData casts to PointerEventData and throws ArgumentException for any other event
    /// data type, so every caller must supply pointer data.
    /// </summary>
    private static void Execute(IAButton handler, BaseEventData eventData)
    {
        handler.OnAButton(ExecuteEvents.ValidateEventData<PointerEventData>(eventData));
    }

    /// <summary>
    /// The press-start phase uses the same pattern; the IAButtonDown field type selects the
    /// overload that forwards to OnAButtonDown.
    /// </summary>
    private static readonly ExecuteEvents.EventFunction<IAButtonDown> AButtonDownHandlerFunction = Execute;

    public static ExecuteEvents.EventFunction<IAButtonDown> AButtonDownHandler
    {
        get { return AButtonDownHandlerFunction; }
    }

    private static void Execute(IAButtonDown handler, BaseEventData eventData)
    {
        handler.OnAButtonDown(ExecuteEvents.ValidateEventData<PointerEventData>(eventData));
    }

    /// <summary>
    /// The dispatchers in ControllerInputModule and ControllerScript send this on the frame
    /// Input.GetKeyUp reports that the bound A key was released.
    /// </summary>
    private static readonly ExecuteEvents.EventFunction<IAButtonUp> AButtonUpHandlerFunction = Execute;

    public static ExecuteEvents.EventFunction<IAButtonUp> AButtonUpHandler
    {
        get { return AButtonUpHandlerFunction; }
    }

    private static void Execute(IAButtonUp handler, BaseEventData eventData)
    {
        handler.OnAButtonUp(ExecuteEvents.ValidateEventData<PointerEventData>(eventData));
    }

    /// <summary>
    /// B, C and D repeat A's held/down/up layout, and each field binds to the overload for its own
    /// interface.
    /// </summary>
    private static readonly ExecuteEvents.EventFunction<IBButton> BButtonHandlerFunction = Execute;

    public static ExecuteEvents.EventFunction<IBButton> BButtonHandler
    {
        get { return BButtonHandlerFunction; }
    }

    private static void Execute(IBButton handler, BaseEventData eventData)
    {
        handler.OnBButton(ExecuteEvents.ValidateEventData<PointerEventData>(eventData));
    }

    private static readonly ExecuteEvents.EventFunction<IBButtonDown> BButtonDownHandlerFunction = Execute;

    public static ExecuteEvents.EventFunction<IBButtonDown> BButtonDownHandler
    {
        get { return BButtonDownHandlerFunction; }
    }

    private static void Execute(IBButtonDown handler, BaseEventData eventData)
    {
        handler.OnBButtonDown(ExecuteEvents.ValidateEventData<PointerEventData>(eventData));
    }

    private static readonly ExecuteEvents.EventFunction<IBButtonUp> BButtonUpHandlerFunction = Execute;

    public static ExecuteEvents.EventFunction<IBButtonUp> BButtonUpHandler
    {
        get { return BButtonUpHandlerFunction; }
    }

    private static void Execute(IBButtonUp handler, BaseEventData eventData)
    {
        handler.OnBButtonUp(ExecuteEvents.ValidateEventData<PointerEventData>(eventData));
    }

    private static readonly ExecuteEvents.EventFunction<ICButton> CButtonHandlerFunction = Execute;

    public static ExecuteEvents.EventFunction<ICButton> CButtonHandler
    {
        get { return CButtonHandlerFunction; }
    }

    private static void Execute(ICButton handler, BaseEventData eventData)
    {
        handler.OnCButton(ExecuteEvents.ValidateEventData<PointerEventData>(eventData));
    }

    private static readonly ExecuteEvents.EventFunction<ICButtonDown> CButtonDownHandlerFunction = Execute;

    public static ExecuteEvents.EventFunction<ICButtonDown> CButtonDownHandler
    {
        get { return CButtonDownHandlerFunction; }
    }

    private static void Execute(ICButtonDown handler, BaseEventData eventData)
    {
        handler.OnCButtonDown(ExecuteEvents.ValidateEventData<PointerEventData>(eventData));
    }

    private static readonly ExecuteEvents.EventFunction<ICButtonUp> CButtonUpHandlerFunction = Execute;

    public static ExecuteEvents.EventFunction<ICButtonUp> CButtonUpHandler
    {
        get { return CButtonUpHandlerFunction; }
    }

    private static void Execute(ICButtonUp handler, BaseEventData eventData)
    {
        handler.OnCButtonUp(ExecuteEvents.ValidateEventData<PointerEventData>(eventData));
    }

    private static readonly ExecuteEvents.EventFunction<IDButton> DButtonHandlerFunction = Execute;

    public static ExecuteEvents.EventFunction<IDButton> DButtonHandler
    {
        get { return DButtonHandlerFunction; }
    }

    private static void Execute(IDButton handler, BaseEventData eventData)
    {
        handler.OnDButton(ExecuteEvents.ValidateEventData<PointerEventData>(eventData));
    }

    private static readonly ExecuteEvents.EventFunction<IDButtonDown> DButtonDownHandlerFunction = Execute;

    public static ExecuteEvents.EventFunction<IDButtonDown> DButtonDownHandler
    {
        get { return DButtonDownHandlerFunction; }
    }

    private static void Execute(IDButtonDown handler, BaseEventData eventData)
    {
        handler.OnDButtonDown(ExecuteEvents.ValidateEventData<PointerEventData>(eventData));
    }

    private static readonly ExecuteEvents.EventFunction<IDButtonUp> DButtonUpHandlerFunction = Execute;

    public static ExecuteEvents.EventFunction<IDButtonUp> DButtonUpHandler
    {
        get { return DButtonUpHandlerFunction; }
    }

    private static void Execute(IDButtonUp handler, BaseEventData eventData)
    {
        handler.OnDButtonUp(ExecuteEvents.ValidateEventData<PointerEventData>(eventData));
    }

    /// <summary>
    /// The shift handlers follow the same three-phase layout. Both dispatch methods in this
    /// document test only the A to D keys, so these fire only when some caller passes them to
    /// ExecuteEvents.Execute itself.
    /// </summary>
    private static readonly ExecuteEvents.EventFunction<ILeftShiftButton> LeftShiftButtonHandlerFunction = Execute;

    public static ExecuteEvents.EventFunction<ILeftShiftButton> LeftShiftButtonHandler
    {
        get { return LeftShiftButtonHandlerFunction; }
    }

    private static void Execute(ILeftShiftButton handler, BaseEventData eventData)
    {
        handler.OnLeftShiftButton(ExecuteEvents.ValidateEventData<PointerEventData>(eventData));
    }

    private static readonly ExecuteEvents.EventFunction<ILeftShiftButtonDown> LeftShiftButtonDownHandlerFunction = Execute;

    public static ExecuteEvents.EventFunction<ILeftShiftButtonDown> LeftShiftButtonDownHandler
    {
        get { return LeftShiftButtonDownHandlerFunction; }
    }

    private static void Execute(ILeftShiftButtonDown handler, BaseEventData eventData)
    {
        handler.OnLeftShiftButtonDown(ExecuteEvents.ValidateEventData<PointerEventData>(eventData));
    }

    private static readonly ExecuteEvents.EventFunction<ILeftShiftButtonUp> LeftShiftButtonUpHandlerFunction = Execute;

    public static ExecuteEvents.EventFunction<ILeftShiftButtonUp> LeftShiftButtonUpHandler
    {
        get { return LeftShiftButtonUpHandlerFunction; }
    }

    private static void Execute(ILeftShiftButtonUp handler, BaseEventData eventData)
    {
        handler.OnLeftShiftButtonUp(ExecuteEvents.ValidateEventData<PointerEventData>(eventData));
    }

    private static readonly ExecuteEvents.EventFunction<IRightShiftButton> RightShiftButtonHandlerFunction = Execute;

    public static ExecuteEvents.EventFunction<IRightShiftButton> RightShiftButtonHandler
    {
        get { return RightShiftButtonHandlerFunction; }
    }

    private static void Execute(IRightShiftButton handler, BaseEventData eventData)
    {
        handler.OnRightShiftButton(ExecuteEvents.ValidateEventData<PointerEventData>(eventData));
    }

    private static readonly ExecuteEvents.EventFunction<IRightShiftButtonDown> RightShiftButtonDownHandlerFunction = Execute;

    public static ExecuteEvents.EventFunction<IRightShiftButtonDown> RightShiftButtonDownHandler
    {
        get { return RightShiftButtonDownHandlerFunction; }
    }

    private static void Execute(IRightShiftButtonDown handler, BaseEventData eventData)
    {
        handler.OnRightShiftButtonDown(ExecuteEvents.ValidateEventData<PointerEventData>(eventData));
    }

    private static readonly ExecuteEvents.EventFunction<IRightShiftButtonUp> RightShiftButtonUpHandlerFunction = Execute;

    public static ExecuteEvents.EventFunction<IRightShiftButtonUp> RightShiftButtonUpHandler
    {
        get { return RightShiftButtonUpHandlerFunction; }
    }

    /// <summary>
    /// Adding a button means adding an interface, a cached field, a property and an overload of
    /// this shape. The key chains in ControllerScript and ControllerInputModule do not pick it up
    /// unless they are extended as well.
    /// </summary>
    private static void Execute(IRightShiftButtonUp handler, BaseEventData eventData)
    {
        handler.OnRightShiftButtonUp(ExecuteEvents.ValidateEventData<PointerEventData>(eventData));
    }
}
