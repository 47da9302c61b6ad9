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
public class UpdateDeviceInformationService : BaseAgent
{
    readonly IReplyAgent<IPresenterManagerMessage> _presenterManager;

    public UpdateDeviceInformationService(IAgent<Exception> errorHandler, IAgent<LogMessage> logAgent, IReplyAgent<IPresenterManagerMessage> presenterManager) : base(errorHandler, logAgent)
    {
        _presenterManager = presenterManager;
        // All four handlers share the name Handle; the overload is picked by the event type given
        // to RegisterHandler.
        RegisterHandler<DeviceConnectedEvent>(Handle);
        RegisterHandler<DeviceDisconnectedEvent>(Handle);
        RegisterHandler<StartPollingFailedEvent>(Handle);
        RegisterHandler<DevicePollingStoppedEvent>(Handle);
    }

    /// <summary>
    /// The lookup result is turned into an option, so when no panel matches, the handler just
    /// completes and nothing is sent.
    /// </summary>
    Task Handle(DeviceConnectedEvent ev) =>
        _presenterManager.Ask(new GetPresentersByConnectionSettings(ev.Login, ev.Password, ev.IpAddress, ev.Port))
            .AsOption()
            .Match(presenter => presenter
                    .Send(ShowNotification.AsSuccess())
                    .Then(() => presenter.Send(UpdateDeviceInformation.WithInfo(ev.DeviceName, ev.DeviceVersion,
                        ev.DeviceModel, ev.DeviceModification)))
                    .Then(() => presenter.Send(new UpdateConnectionStatus(ConnectionStatus.Connected,
                        ev.IsAutorunMode, ev.IsApplicationRunning))),
                () => Task.CompletedTask);

    /// <summary>
    /// On disconnect the panel shows the error before it is marked ConnectionFailed, with autorun
    /// off and the application running state left null.
    /// </summary>
    Task Handle(DeviceDisconnectedEvent ev) =>
        _presenterManager.Ask(new GetPresentersByConnectionSettings(ev.Login, ev.Password, ev.IpAddress, ev.Port))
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
        _presenterManager.Ask(new GetPresentersByConnectionSettings(ev.Login, ev.Password, ev.IpAddress, ev.Port))
            .AsOption()
            .Match(presenter => presenter
                    .Send(ShowNotification.WithError(ev.ErrorTitle, ev.ErrorMessage))
                    .Then(() => presenter.Send(new ResetDeviceInformation())),
                () => Task.CompletedTask);

    /// <summary>
    /// A stopped poll only clears the device details and shows no notification.
    /// </summary>
    Task Handle(DevicePollingStoppedEvent ev) =>
        _presenterManager.Ask(new GetPresentersByConnectionSettings(ev.Login, ev.Password, ev.IpAddress, ev.Port))
            .AsOption()
            .Match(presenter => presenter.Send(new ResetDeviceInformation()), () => Task.CompletedTask);
}
