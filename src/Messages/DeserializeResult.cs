namespace ConnectionSettings.Application.Messages;

/// <summary>
/// Plain values with no validity flags, unlike GetCurrentSettingsResult.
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
