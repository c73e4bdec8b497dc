public enum ConnectionState
{
    /// <summary>
    /// Disconnected from server.
    /// </summary>
    Disconnected,
    /// <summary>
    /// Trying to connect to server.
    /// </summary>
    Connecting,
    /// <summary>
    /// Successfully connected to server.
    /// </summary>
    Connected,
    /// <summary>
    /// Disconnecting from server.
    /// </summary>
    Disconnecting,
    /// <summary>
    /// With no explicit values, reordering members changes the stored integers. This member is 4.
    /// </summary>
    InitializingApplication
}
