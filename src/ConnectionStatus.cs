/*
 * The four connection states a presenter can show; the services here set Connected and
 * ConnectionFailed.
 */
namespace ConnectionSettings.Application
{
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
}
