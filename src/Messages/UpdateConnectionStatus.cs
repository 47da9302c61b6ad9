/*
 * Tells a presenter the connection state, along with the autorun and application-running flags to
 * show with it.
 */
namespace ConnectionSettings.Application.Messages
{
    /// <summary>
    /// IsApplicationRunning is nullable: null where the state is not known.
    /// </summary>
    public sealed class UpdateConnectionStatus : IEditorPresenterMessage
    {
        public ConnectionStatus ConnectionStatus { get;}
        public bool IsAutorunMode { get;}
        /// <summary>
        /// This is nullable: the connection-lost handler passes null here, while the connected
        /// handler passes the event's value.
        /// </summary>
        public bool? IsApplicationRunning { get; }
        public UpdateConnectionStatus(ConnectionStatus connectionStatus, bool isAutorunMode, bool? isApplicationRunning)
        {
            ConnectionStatus = connectionStatus;
            IsAutorunMode = isAutorunMode;
            IsApplicationRunning = isApplicationRunning;
        }
    }
}
