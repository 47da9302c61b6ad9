namespace ConnectionSettings.Application.Messages;

/// <summary>
/// Plain values with no validity flags, unlike GetCurrentSettingsResult.
/// A plain set of the four settings with no header and no exception.
/// </summary>
public sealed class DeserializeResult
{
    public string Login { get; }
	
    public string Password { get; }
	
    public string IpAddress { get; }

    public string Port { get; }

    public DeserializeResult(string login, string password, string ipAddress, string port)
    {
        Login = login;
        Password = password;
        IpAddress = ipAddress;
        Port = port;
    }
}
