/// <summary>
/// Possible errors returned by the platform in <see cref="GvrKeyboardDelegate"/>.
/// </summary>
public enum GvrKeyboardError
{
    /// Platform returned an unknown error.
    UNKNOWN = 0,
    /// Failure to connect to the service running the platform's keyboard.
    SERVICE_NOT_CONNECTED,
    /// No locales were found in the platform.
    NO_LOCALES_FOUND,
    /// Failed to load the platform's keyboard.
    SDK_LOAD_FAILED
}

/// <summary>
/// Possible keyboard state events that will be sent back when calling the
/// registered <see cref="GvrKeyboardDelegate"/>.
/// </summary>
public enum GvrKeyboardEvent
{
    /// An error occurred with the keyboard.
    GVR_KEYBOARD_ERROR_UNKNOWN = 0,
    /// A service connection error occurred.
    GVR_KEYBOARD_ERROR_SERVICE_NOT_CONNECTED,
    /// No locales returned by the input platform.
    GVR_KEYBOARD_ERROR_NO_LOCALES_FOUND,
    /// Unable to load the input platform using the specified locale.
    GVR_KEYBOARD_ERROR_SDK_LOAD_FAILED,
    /// Keyboard has entered the Shown state and is visible.
    GVR_KEYBOARD_SHOWN,
    /// Keyboard has entered the Hidden state and is not visible.
    GVR_KEYBOARD_HIDDEN,
    /// The keyboard edit text has changed.
    GVR_KEYBOARD_TEXT_UPDATED,
    /// The keyboard will call the done_callback and go into the Hidden state.
    GVR_KEYBOARD_TEXT_COMMITTED
}

/// <summary>
/// Input mode for the keyboard.
/// </summary>
public enum GvrKeyboardInputMode
{
    /// Default mode, letters and default symbols.
    DEFAULT = 0,
    ///< Numeric mode.
    NUMERIC
}
