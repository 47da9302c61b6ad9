using AgentModel.Messages;
using EditorModule.MessageSystem;
using EditorModule.MessageSystem.CommandHeaders;
using FunctionalProgramming;
using static FunctionalProgramming.Prelude;

namespace ConnectionSettings.Application.Messages;

/// <summary>
/// Exception is None on success; on failure it holds the error and every setting is an empty
/// string.
/// </summary>
public sealed class DeserializeFromFileResult : Message<ReturnAddressHeader<SuccessfulResult>>
{
    public Option<Exception> Exception { get; }

    public Guid ConnectionSettingsComponentUId { get; }

    public string Login { get; }
    
    public string Password { get; }
    
    public string IpAddress { get; }

    public string Port { get; }

    /// <summary>
    /// The constructor is private, so the factories below are the only way to build one and keep
    /// the exception and values consistent.
    /// </summary>
    private DeserializeFromFileResult(ReturnAddressHeader<SuccessfulResult> header, Option<Exception> exception, string login, string password, string ipAddress, string port, Guid connectionSettingsComponentUId)
        : base(header)
    {
        ConnectionSettingsComponentUId = connectionSettingsComponentUId;
        Exception = exception;
        Login = login;
        Password = password;
        IpAddress = ipAddress;
        Port = port;
    }

    /// <summary>
    /// On success Exception is Prelude.None, so an Exception that holds a value marks a
    /// failure.
    /// </summary>
    public static DeserializeFromFileResult AsSuccess(ReturnAddressHeader<SuccessfulResult> header, string login, string password, string ip, string port, Guid connectionSettingsComponentUId) =>
        new(header, None, login, password, ip, port, connectionSettingsComponentUId);

    /// <summary>
    /// The exception is converted to an option holding it, and all four settings are set to empty
    /// strings.
    /// Exception, not the settings, is what tells failure from success.
    /// </summary>
    public static DeserializeFromFileResult AsFailure(ReturnAddressHeader<SuccessfulResult> header, Exception exception, Guid connectionSettingsComponentUId)=> 
        new(header, exception, string.Empty, string.Empty, string.Empty, string.Empty, connectionSettingsComponentUId);
}
