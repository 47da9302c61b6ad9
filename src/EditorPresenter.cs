/*
 * Keeps the state that one component's panel shows, and answers its current settings. Each update
 * handler assigns fields synchronously through Update and returns a task that is already complete.
 * UpdateConnectionSettings is the only message that clears the saved flag, and MarkAsSaved is the
 * only one that sets it again. GetCurrentSettings replies with the current text plus validity
 * flags worked out at the moment of asking. It names this presenter as the sender, so the asker
 * can send updates back to it.
 */
using System.Globalization;
using AgentModel;
using AgentModel.Contract;
using ConnectionSettings.Application.Messages;

namespace ConnectionSettings.Application;

/// <summary>
/// Holds what the editor panel of one component shows and answers its current settings.
/// </summary>
public sealed class EditorPresenter : BaseAgent, IReplyAgent<IEditorPresenterMessage>
{
    /// <summary>
    /// The four fields are stored exactly as the caller gives them. All other state starts at its
    /// defaults: no errors, no notification, empty device details, and saved set to true.
    /// </summary>
    public EditorPresenter(IAgent<Exception> errorHandler, IAgent<LogMessage> logAgent,
        string login, string password, string ipAddress, string port) : base(errorHandler, logAgent)
    {
        (Login, Password, IpAddress, Port) = (login, password, ipAddress, port);

        RegisterHandler<UpdateConnectionSettings>(Handle);
        RegisterHandler<UpdateConnectionSettingsErrors>(Handle);
        RegisterHandler<ShowNotification>(Handle);
        RegisterHandler<UpdateDeviceInformation>(Handle);
        RegisterHandler<ResetDeviceInformation>(Handle);
        RegisterHandler<UpdateConnectionStatus>(Handle);
        RegisterHandler<UpdateDeviceIpAddress>(Handle);
        RegisterHandler<MarkAsSaved>(Handle);
        RegisterHandler<GetCurrentSettings, GetCurrentSettingsResult>(Handle);
    }

    public string Login { get; private set; }

    public string Password { get; private set; }

    public string IpAddress { get; private set; }

    public string Port { get; private set; }

    public ConnectionStatus ConnectionStatus { get; private set; }

    public bool IsAutorunMode { get; private set; }

    public bool? IsApplicationRunning { get; private set; }

    public string DeviceIpAddress { get; private set; } = string.Empty;

    public UpdateDeviceInformation DeviceInformation { get; private set; } = UpdateDeviceInformation.AsEmpty();

    public UpdateConnectionSettingsErrors? Errors { get; private set; }

    public ShowNotification? Notification { get; private set; }

    public bool IsSaved { get; private set; } = true;

    public Task Send(IEditorPresenterMessage message) => base.Send(message);

    /// <summary>
    /// The cast to object keeps this call from resolving back to this same overload.
    /// </summary>
    public Task<TResult> Ask<TResult>(IEditorPresenterMessage message) => Ask<TResult>((object)message);

    /// <summary>
    /// The saved flag is cleared even when the new values equal the old ones.
    /// </summary>
    private Task Handle(UpdateConnectionSettings c) =>
        Update(() => (Login, Password, IpAddress, Port, IsSaved) = (c.Login, c.Password, c.IpAddress, c.Port, false));

    private Task Handle(UpdateConnectionSettingsErrors c) => Update(() => Errors = c);

    private Task Handle(ShowNotification c) => Update(() => Notification = c);

    private Task Handle(UpdateDeviceInformation c) => Update(() => DeviceInformation = c);

    private Task Handle(ResetDeviceInformation c) => Handle(UpdateDeviceInformation.AsEmpty());

    private Task Handle(UpdateConnectionStatus c) =>
        Update(() => (ConnectionStatus, IsAutorunMode, IsApplicationRunning) = (c.ConnectionStatus, c.IsAutorunMode, c.IsApplicationRunning));

    private Task Handle(UpdateDeviceIpAddress c) => Update(() => DeviceIpAddress = c.DeviceIpAddress);

    private Task Handle(MarkAsSaved c) => Update(() => IsSaved = true);

    private GetCurrentSettingsResult Handle(GetCurrentSettings c) =>
        new(Login, Password, new SettingsData(IpAddress, IsIpAddress(IpAddress)), new SettingsData(Port, IsPort(Port)),
            ConnectionStatus, this);

    /// <summary>
    /// Only a dotted IPv4 address such as 192.168.1.10 is valid.
    /// </summary>
    private static bool IsIpAddress(string value) =>
        value?.Split('.') is { Length: 4 } parts
        && parts.All(part => byte.TryParse(part, NumberStyles.None, CultureInfo.InvariantCulture, out _));

    /// <summary>
    /// Only a whole number from 1024 to 65535 is a valid port.
    /// </summary>
    private static bool IsPort(string value) =>
        int.TryParse(value, NumberStyles.None, CultureInfo.InvariantCulture, out var port) && port is >= 1024 and <= 65535;

    /// <summary>
    /// Runs the change first and then returns an already completed task, so callers have nothing to
    /// await.
    /// </summary>
    private static Task Update(Action update)
    {
        update();
        return Task.CompletedTask;
    }
}
