namespace ConnectionSettings.Application.Messages;
 
/// <summary>
/// All four values are used to pick panels, so an event only reaches panels with exactly these
/// settings.
/// UpdateDeviceInformationService uses this to route device events. All four values are copied
/// straight from the event.
/// </summary>
public sealed class GetPresentersByConnectionSettings : IPresenterManagerMessage
{
    public string Login { get; }
    
    public string Password { get; }
    
    public string IpAddress { get; }

    public string Port { get; }

    public GetPresentersByConnectionSettings(string login, string password, string ipAddress, string port)
    {
        Login = login;
        Password = password;
        IpAddress = ipAddress;
        Port = port;
    }
}
