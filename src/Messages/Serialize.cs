using AgentModel.Contract;
using AgentModel.Messages;
using EditorModule.MessageSystem;
using EditorModule.MessageSystem.CommandHeaders;

namespace ConnectionSettings.Application.Messages;

/// <summary>
/// Holds the four access settings as plain strings, with no validity flags; the constructor is
/// internal and Sender defaults to null.
/// </summary>
public sealed class Serialize : Message<ReturnAddressHeader<SuccessfulResult>>, ISerializerMessage
{
    public Guid ComponentUId { get; }

    public string Login { get; }

    public string Password { get; }

    public string IpAddress { get; }

    public string Port { get; }
    
    public IAgent? Sender { get; }

    /// <summary>
    /// SaveSettingsService builds this with itself as Sender and the login, password, address and
    /// port values it got from the presenter.
    /// </summary>
    internal Serialize(ReturnAddressHeader<SuccessfulResult> header, Guid componentUId,
        string login, string password, string ipAddress, string port, IAgent? sender = null)
        : base(header)
    {
        ComponentUId = componentUId;
        Login = login;
        Password = password;
        IpAddress = ipAddress;
        Port = port;
        Sender = sender;
    }
}
