/*
 * Checks the device address, port, login and password, then either raises an applied event or
 * shows errors on the editor presenter. Apply checks values passed in directly.
 * ApplyCurrentSettings first asks the presenter manager for the component's presenter, asks that
 * presenter for its current settings and hands them to Handle. Both paths use ShowErrors and the
 * same two checks, so settings are accepted only if the address and port are valid and all four
 * strings are non-empty.
 */
using System;
using System.Threading.Tasks;

using AgentModel;
using AgentModel.Contract;

using ConnectionSettings.Application.Messages;

using EditorModule.MessageSystem;
using EditorModule.Messages.Events;

using FunctionalProgramming;
using static FunctionalProgramming.Prelude;

namespace ConnectionSettings.Application
{
    internal class ApplyConnectionSettingsService : BaseAgent, IApplyConnectionSettingsService
    {
        private readonly IEventHandler _eventHandler;

        public ApplyConnectionSettingsService(IAgent<Exception> errorHandler, IAgent<LogMessage> logAgent, IEventHandler eventHandler)
            : base(errorHandler, logAgent)
        {
            _eventHandler = eventHandler;
        }

        /// <summary>
        /// A missing presenter or a null settings reply throws InvalidOperationException, so the
        /// returned task faults instead of continuing.
        /// </summary>
        public Task ApplyCurrentSettings(Guid connectionSettingsComponentUId, IReplyAgent<IPresenterManagerMessage> presenterManager)
        {
            return presenterManager
                .Ask<IReplyAgent<IEditorPresenterMessage>>(new GetPresenterByComponentUId(connectionSettingsComponentUId))
                .Then(agent => agent ?? throw new InvalidOperationException())
                .Then(editorPresenter => editorPresenter
                    .Ask<GetCurrentSettingsResult>(new GetCurrentSettings())
                    .Then(result => result ?? throw new InvalidOperationException())
                    .Then(result => Handle(result, connectionSettingsComponentUId)));
        }

        public Task Apply(Guid connectionSettingsComponentUId, SettingsData ip, SettingsData port, string login, string password,
            IAgent<IEditorPresenterMessage> sender)
        {
            // The option is Some only when the settings are rejected, so Match's first branch
            // shows errors. For example, an empty login makes AreSettingsNotEmpty false, the
            // filter passes and ShowErrors runs. No not-applied event is raised on this path.
            return Some()
                .Where(_ => AreSettingsNotValid(ip, port) || !AreSettingsNotEmpty(ip.Value, port.Value, login, password))
                .Match(_ => ShowErrors(ip.Value, port.Value, login, password, sender), () => _eventHandler.Send(
                    new ConnectionSettingsAppliedEvent
                    {
                        SenderPluginUrn = UniformResourceName.Urn.FromNss(Constants.PluginName),
                        ConnectionSettingsComponentUId = connectionSettingsComponentUId,
                        IpAddress = ip.Value,
                        Port = port.Value,
                        Login = login,
                        Password = password
                    }));
        }

        private Task Handle(GetCurrentSettingsResult r, Guid connectionSettingsComponentUId)
        {
            // Nothing happens while a connection is already started. Otherwise the presenter is
            // switched to ConnectionStarted and shown the address before validation runs.
            return Some()
                .Where(_ => r.ConnectionStatus != ConnectionStatus.ConnectionStarted)
                .Match(_ =>
                {
                    // With no sender the status updates are skipped. A rejection then throws
                    // InvalidOperationException through ThrowIfNone, while acceptance still raises
                    // the applied event.
                    return r.Sender
                        .AsOption()
                        .Tap(sender => Task.WhenAll(
                            sender.Send(new UpdateConnectionStatus(ConnectionStatus.ConnectionStarted)),
                            sender.Send(new UpdateDeviceIpAddress(r.IpAddress.Value))))
                        .Then(opt => Some()
                            .Where(__ => AreSettingsNotValid(r.IpAddress, r.Port) || !AreSettingsNotEmpty(r.IpAddress.Value, r.Port.Value, r.Login, r.Password))
                            .Bind(__ => opt.ThrowIfNone<InvalidOperationException>())
                            .Match(sender => Task.WhenAll(
                                ShowErrors(r.IpAddress.Value, r.Port.Value, r.Login, r.Password, sender),
                                _eventHandler.Send(new ConnectionSettingsNotAppliedEvent
                                {
                                    SenderPluginUrn = UniformResourceName.Urn.FromNss(Constants.PluginName),
                                    ConnectionSettingsComponentUId = connectionSettingsComponentUId
                                })),
                                () => _eventHandler.Send(new ConnectionSettingsAppliedEvent
                                {
                                    SenderPluginUrn = UniformResourceName.Urn.FromNss(Constants.PluginName),
                                    ConnectionSettingsComponentUId = connectionSettingsComponentUId,
                                    IpAddress = r.IpAddress.Value,
                                    Port = r.Port.Value,
                                    Login = r.Login,
                                    Password = r.Password
                                })));
                }, () => Task.CompletedTask);
        }

        private static Task ShowErrors(string ipAddress, string port, string login, string password, IAgent<IEditorPresenterMessage> presenter)
        {
            // Each error text is null for a filled field, so only empty fields are flagged. The
            // arguments go login, password, address, port, which differs from this method's
            // parameter order. If only the validity check fails and every field is filled, all
            // four texts are null and only the notification and the reset appear.
            return Task.WhenAll(
                presenter.Send(new UpdateConnectionSettingsErrors(
                    string.IsNullOrEmpty(login) ? Properties.Resources.EmptyLoginErrorMessage : null,
                    string.IsNullOrEmpty(password) ? Properties.Resources.EmptyPasswordErrorMessage : null,
                    string.IsNullOrEmpty(ipAddress) ? Properties.Resources.EmptyIpAddressErrorMessage : null,
                    string.IsNullOrEmpty(port) ? Properties.Resources.EmptyPortErrorMessage : null)),
                presenter.Send(ShowNotification.WithError(Properties.Resources.IncorrectDeviceSettings, Properties.Resources.ConnectionСannotBeEstablished)),
                presenter.Send(new ResetDeviceInformation()));
        }

        private static bool AreSettingsNotValid(SettingsData ipAddress, SettingsData port)
        {
            // Validity comes from SettingsData.IsValid and is separate from the emptiness check
            // below.
            return !ipAddress.IsValid || !port.IsValid;
        }

        private static bool AreSettingsNotEmpty(string ipAddress, string port, string login, string password)
        {
            // True only when all four strings are non-null and non-empty.
            return !(string.IsNullOrEmpty(ipAddress)
                || string.IsNullOrEmpty(port)
                || string.IsNullOrEmpty(login)
                || string.IsNullOrEmpty(password));
        }
    }
}
