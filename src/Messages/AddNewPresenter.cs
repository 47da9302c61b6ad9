/*
 * Message for the presenter manager that pairs a project component id with that component's login,
 * password, address and port, all set once in the constructor.
 */
namespace ConnectionSettings.Application.Messages;
 
public sealed class AddNewPresenter : IPresenterManagerMessage
{
    public Guid ProjectComponentUId { get; }
    
    public string Login { get; }
    
    public string Password { get; }
    
    public string IpAddress { get; }

    /// <summary>
    /// Port is kept as text, as in the other settings messages.
    /// </summary>
    public string Port { get; }

    public AddNewPresenter(Guid projectComponentUId, string login, string password, string ipAddress, string port)
    {
        ProjectComponentUId = projectComponentUId;
        Login = login;
        Password = password;
        IpAddress = ipAddress;
        Port = port;
    }
}
