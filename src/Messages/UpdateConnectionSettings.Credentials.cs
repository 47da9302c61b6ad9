/*
 * Editor-presenter message carrying a full set of connection settings; this part declares the
 * login and password, and its constructor sets all four values.
 */
namespace ConnectionSettings.Application.Messages;
 
public sealed partial class UpdateConnectionSettings : IEditorPresenterMessage
{
    public string Login { get; }

    public string Password { get; }

    public UpdateConnectionSettings(string login, string password, string ipAddress, string port)
    {
        Login = login;
        Password = password;
        IpAddress = ipAddress;
        Port = port;
    }
}
