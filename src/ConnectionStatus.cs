/*
 * The four connection states a presenter can show; the services here set Connected and
 * ConnectionFailed.
 */
namespace ConnectionSettings.Application
{
    public enum ConnectionStatus
    {
        Disconnected,
        ConnectionStarted,
        Connected,
        ConnectionFailed
    }
}
