/// <summary>
/// Each value is set explicitly and the members are not in numeric order. Values range from 1022 to
/// 32767.
/// </summary>
public enum DisconnectCause
{
    // Specific cause for disconnect by server
    DisconnectByServerUserLimit = 1042,
    ExceptionOnConnect = 1023,
    DisconnectByServerTimeout = 1041,
    DisconnectByServerLogic = 1043,
    Exception = 1026,
    InvalidAuthentication = 32767,
    MaxCcuReached = 32757,
    InvalidRegion = 32756,
    SecurityExceptionOnConnect = 1022,

    // Specific cause for disconnect by client to give access to client-side code
    DisconnectByClientTimeout = 1040,
    InternalReceiveException = 1039,
    AuthenticationTicketExpired = 32753
}
