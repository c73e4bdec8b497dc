/// <summary>
/// This (so far) undocumented enum describes the current connection status to a Daydream controller
/// </summary>
public enum GvrConnectionState
{
    /// <summary>
    /// -1 marks an error in each of these enums. Valid states start at 0.
    /// </summary>
    Error        = -1,
    Disconnected = 0,
    Scanning     = 1,
    Connecting   = 2,
    Connected    = 3
}

/// <summary>
/// This (so far) undocumented enum describes the runtime state of the Daydream controller API
/// </summary>
public enum GvrControllerApiStatus
{
    Error              = -1,
    /// <summary>
    /// Ok is 0. Any other value, including -1, is a failure status.
    /// </summary>
    Ok                 = 0,
    Unsupported        = 1,
    NotAuthorized      = 2,
    Unavailable        = 3,
    ApiServiceObsolete = 4,
    ApiClientObsolete  = 5,
    ApiMalfunction     = 6
}

/// <summary>
/// This (so far) undocumented enum describes the current available charge on the Daydream controller
/// </summary>
public enum GvrControllerBatteryLevel
{
    Error         = -1,
    Unknown       = 0,
    /// <summary>
    /// Levels rise with the value, from CriticalLow 1 to Full 5, so they compare numerically.
    /// </summary>
    CriticalLow   = 1,
    Low           = 2,
    Medium        = 3,
    AlmostFull    = 4,
    Full          = 5
}
