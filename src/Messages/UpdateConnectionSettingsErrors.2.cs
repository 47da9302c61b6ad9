namespace ConnectionSettings.Application.Messages;

/// <summary>
/// One message per field; each string holds the error text to show for login, password, IP address
/// or port.
/// </summary>
public sealed class UpdateConnectionSettingsErrors : IEditorPresenterMessage
{
    public string LoginErrorMessage { get; }
    
    public string PasswordErrorMessage { get; }
    
    public string IpAddressErrorMessage { get; }
 
    public string PortErrorMessage { get; }

    public UpdateConnectionSettingsErrors(string loginErrorMessage1, string passwordErrorMessage, string ipAddressErrorMessage, string portErrorMessage)
    {
        LoginErrorMessage = loginErrorMessage1;
        PasswordErrorMessage = passwordErrorMessage;
        IpAddressErrorMessage = ipAddressErrorMessage;
        PortErrorMessage = portErrorMessage;
    }
}
