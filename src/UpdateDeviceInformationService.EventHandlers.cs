using AgentModel;
using AgentModel.Contract;
using EditorModule.Messages.Events;
using EditorModule.MessageSystem;
using ConnectionSettings.Application.Messages;
using System.Threading.Tasks;
using static FunctionalProgramming.OptionExtensions;
using static FunctionalProgramming.TaskEx;

namespace ConnectionSettings.Application;

/// <summary>
/// Routes device connection events to the editor panels whose access settings match the event's
/// login, password, IP address and port.
/// </summary>
public partial class UpdateDeviceInformationService : BaseAgent
{
    readonly IReplyAgent<IPresenterManagerMessage> _presenterManager;

    /// <summary>
    /// The lookup result is turned into an option, so when no panel matches, the handler just
    /// completes and nothing is sent.
    /// Sends the success notice first, then the device name, version, model and modification.
    /// Last comes Connected status, carrying the event's autorun and application-running flags.
    /// </summary>
    Task Handle(DeviceConnectedEvent ev) =>
        _presenterManager
            .Ask<IAgent<IEditorPresenterMessage>>(new GetPresentersByConnectionSettings(ev.Login, ev.Password, ev.IpAddress, ev.Port))
            .AsOption()
            .Match(presenter => presenter
                    .Send(ShowNotification.AsSuccess())
                    .Then(() => presenter.Send(UpdateDeviceInformation.WithInfo(ev.DeviceName, ev.DeviceVersion,
                        ev.DeviceModel, ev.DeviceModification)))
                    .Then(() => presenter.Send(new UpdateConnectionStatus(ConnectionStatus.Connected,
                        ev.IsAutorunMode, ev.IsApplicationRunning))),
                () => Task.CompletedTask);

    /// <summary>
    /// Shows the event's error title and message, then sets ConnectionFailed with autorun
    /// cleared and application-running left null as unknown.
    /// </summary>
    Task Handle(DeviceConnectionLostEvent ev) =>
        _presenterManager
            .Ask<IAgent<IEditorPresenterMessage>>(new GetPresentersByConnectionSettings(ev.Login, ev.Password, ev.IpAddress, ev.Port))
            .AsOption()
            .Match(presenter => presenter
                    .Send(ShowNotification.WithError(ev.ErrorTitle, ev.ErrorMessage))
                    .Then(() => presenter.Send(new UpdateConnectionStatus(ConnectionStatus.ConnectionFailed, false,
                        null))),
                () => Task.CompletedTask);

    /// <summary>
    /// A failed polling start shows the error and then clears the device details; the connection
    /// status is not changed here.
    /// </summary>
    Task Handle(StartPollingFailedEvent ev) =>
        _presenterManager
            .Ask<IAgent<IEditorPresenterMessage>>(new GetPresentersByConnectionSettings(ev.Login, ev.Password, ev.IpAddress, ev.Port))
            .AsOption()
            .Match(presenter => presenter
                    .Send(ShowNotification.WithError(ev.ErrorTitle, ev.ErrorMessage))
                    .Then(() => presenter.Send(new ResetDeviceInformation())),
                () => Task.CompletedTask);

    /// <summary>
    /// Only clears device details: it sends no notification and no status message.
    /// </summary>
    Task Handle(DeviceDisconnectedEvent ev) =>
        _presenterManager
            .Ask<IAgent<IEditorPresenterMessage>>(new GetPresentersByConnectionSettings(ev.Login, ev.Password, ev.IpAddress, ev.Port))
            .AsOption()
            .Match(presenter => presenter.Send(new ResetDeviceInformation()), () => Task.CompletedTask);
}
