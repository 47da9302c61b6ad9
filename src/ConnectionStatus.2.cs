namespace ConnectionSettings.Application;

/// <summary>
/// UpdateDeviceInformationService sets Connected and ConnectionFailed.
/// </summary>
public enum ConnectionStatus
{
    Disconnected,
    ConnectionStarted,
    Connected,
    ConnectionFailed
}
