/*
 * Turns device connection events into view updates. Each handler asks the presenter manager for
 * the presenter whose login, password, address and port match the event. It then sends that
 * presenter messages in a fixed order, chained with Then so each send finishes before the next
 * begins. When the lookup yields no presenter, Match takes the second branch and the event is
 * ignored.
 */
using System;
using System.Threading.Tasks;
using AgentModel;
using AgentModel.Contract;
using ConnectionSettings.Application.Messages;
using EditorModule.Messages.Events;
using FunctionalProgramming;

namespace ConnectionSettings.Application
{
    public class UpdateDeviceInformationService : BaseAgent
    {
        private readonly IReplyAgent<IPresenterManagerMessage> _presenterManager;

        public UpdateDeviceInformationService(IAgent<Exception> errorHandler, IAgent<LogMessage> logAgent, IReplyAgent<IPresenterManagerMessage> presenterManager) : base(errorHandler, logAgent)
        {
            _presenterManager = presenterManager;
            
            RegisterHandler<DeviceConnectedEvent>(Handle);
            RegisterHandler<DeviceConnectionLostEvent>(Handle);
            RegisterHandler<StartPollingFailedEvent>(Handle);
            RegisterHandler<DeviceDisconnectedEvent>(Handle);
        }

        /// <summary>
        /// Sends the success notice first, then the device name, version, model and modification.
        /// Last comes Connected status, carrying the event's autorun and application-running flags.
        /// </summary>
        private Task Handle(DeviceConnectedEvent ev) =>
            _presenterManager
                .Ask<IAgent<IEditorPresenterMessage>>(new GetPresentersByConnectionSettings(ev.Login, ev.Password, ev.IpAddress, ev.Port))
                .AsOption()
                .Match(
                    presenter => presenter.Send(ShowNotification.AsSuccess()).Then(() => presenter.Send(UpdateDeviceInformation.WithInfo(ev.DeviceName, ev.DeviceVersion, ev.DeviceModel, ev.DeviceModification)))
                    .Then(() => presenter.Send(new UpdateConnectionStatus(ConnectionStatus.Connected, ev.IsAutorunMode, ev.IsApplicationRunning))), () => Task.CompletedTask);

        /// <summary>
        /// Shows the event's error title and message, then sets ConnectionFailed with autorun
        /// cleared and application-running left null as unknown.
        /// </summary>
        private Task Handle(DeviceConnectionLostEvent ev) =>
            _presenterManager
                .Ask<IAgent<IEditorPresenterMessage>>(new GetPresentersByConnectionSettings(ev.Login, ev.Password, ev.IpAddress, ev.Port))
                .AsOption()
                .Match(
                    presenter => presenter.Send(ShowNotification.WithError(ev.ErrorTitle, ev.ErrorMessage))
                        .Then(() => presenter.Send(new UpdateConnectionStatus(ConnectionStatus.ConnectionFailed, false, null))), 
                    () => Task.CompletedTask);

        /// <summary>
        /// Shows the error and then clears device details, but sends no status message, so the
        /// connection status stays as it was.
        /// </summary>
        private Task Handle(StartPollingFailedEvent ev) =>
            _presenterManager
                .Ask<IAgent<IEditorPresenterMessage>>(new GetPresentersByConnectionSettings(ev.Login, ev.Password, ev.IpAddress, ev.Port))
                .AsOption()
                .Match(
                    presenter => presenter.Send(ShowNotification.WithError(ev.ErrorTitle, ev.ErrorMessage))
                        .Then(() => presenter.Send(new ResetDeviceInformation())), () => Task.CompletedTask);

        /// <summary>
        /// Only clears device details: it sends no notification and no status message.
        /// </summary>
        private Task Handle(DeviceDisconnectedEvent ev) => 
            _presenterManager
                .Ask<IAgent<IEditorPresenterMessage>>(new GetPresentersByConnectionSettings(ev.Login, ev.Password, ev.IpAddress, ev.Port))
                .AsOption()
                .Match(
                    presenter => presenter.Send(new ResetDeviceInformation()), () => Task.CompletedTask);
    }
}
