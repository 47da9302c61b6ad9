namespace ConnectionSettings.Application.Messages;

/// <summary>
/// IsApplicationRunning is nullable: the disconnect handler sends null where the state is not
/// known.
/// </summary>
public sealed class UpdateConnectionStatus : IEditorPresenterMessage
{
    public ConnectionStatus ConnectionStatus { get; }
	
    public bool IsAutorunMode { get; }
    
    public bool? IsApplicationRunning { get; }

    public UpdateConnectionStatus(ConnectionStatus connectionStatus, bool isAutorunMode, bool? isApplicationRunning)
    {
        ConnectionStatus = connectionStatus;
        IsAutorunMode = isAutorunMode;
        IsApplicationRunning = isApplicationRunning;
    }
}
