using System;
using System.Threading.Tasks;
using AgentModel;
using AgentModel.Contract;
using ConnectionSettings.Application.Messages;
using EditorModule.MessageSystem;
using EditorModule.Messages.Events;
using ConnectionSettings.Application.Properties;
using Ninject;
using FunctionalProgramming;
using UniformResourceName;

namespace ConnectionSettings.Application;

internal class ApplyConnectionSettingsService : BaseAgent, IApplyConnectionSettingsService
{
    private readonly IEventHandler _eventHandler;

    public ApplyConnectionSettingsService(
        [Inject(agentType: InjectingAgentType.ErrorHandler)] IAgent<Exception> errorHandler,
        [Inject(agentType: InjectingAgentType.Logger)] IAgent<LogMessage> logAgent,
        IEventHandler eventHandler)
        : base(errorHandler, logAgent, null)
    {
        _eventHandler = eventHandler;
    }

    public Task ApplyCurrentSettings(Guid connectionSettingsComponentUId, IReplyAgent<IPresenterManagerMessage> presenterManager)
    {
        // Either lookup failing with null throws, so a component that has no presenter or no
        // current settings faults the returned task.
        return presenterManager
            .Ask<IReplyAgent<IEditorPresenterMessage>>(new GetPresenterByComponentUId(connectionSettingsComponentUId))
            .Then(agent => agent ?? throw new InvalidOperationException())
            .Then(editorPresenter => editorPresenter
                .Ask<GetCurrentSettingsResult>(new GetCurrentSettings())
                .Then(result => result ?? throw new InvalidOperationException())
                .Then(result => Handle(result, connectionSettingsComponentUId)));
    }

    public Task Apply(
        Guid connectionSettingsComponentUId,
        SettingsData ip,
        SettingsData port,
        string login,
        string password,
        IAgent<IEditorPresenterMessage> sender)
    {
        // The Some/Where/Match chain works as an if/else. Invalid or empty input shows errors on
        // the sender, and only complete valid settings raise the applied event.
        return Prelude
            .Some()
            .Where(_ => AreSettingsNotValid(ip, port) || !AreSettingsNotEmpty(ip.Value, port.Value, login, password))
            .Match(_ => ShowErrors(ip.Value, port.Value, login, password, sender),
                () =>
                    _eventHandler.Send(new ConnectionSettingsAppliedEvent
                    {
                        SenderPluginUrn = Urn.FromNss(Constants.PluginName),
                        ConnectionSettingsComponentUId = connectionSettingsComponentUId,
                        IpAddress = ip.Value,
                        Port = port.Value,
                        Login = login,
                        Password = password
                    }));
    }

    private Task Handle(GetCurrentSettingsResult r, Guid connectionSettingsComponentUId)
    {
        // While a connection is already being started, nothing is done, so repeated requests do
        // not send the status and address updates twice.
        return Prelude
            .Some()
            .Where(_ => r.ConnectionStatus != ConnectionStatus.ConnectionStarted)
            .Match(_ =>
            {
                var sender = r.Sender.AsOption();

                // The status and IP updates go out only when the result carries a sender. The
                // option is passed on so the error branch below can still use it.
                return sender.Tap(sender => Task.WhenAll(
                        sender.Send(new UpdateConnectionStatus(ConnectionStatus.ConnectionStarted)),
                        sender.Send(new UpdateDeviceIpAddress(r.IpAddress.Value))))
                    .Then(opt =>
                    {
                        // Errors can only be shown through the sender, so failing settings with no
                        // sender throw rather than quietly raising the applied event.
                        var result = Prelude
                            .Some()
                            .Where(_ => AreSettingsNotValid(r.IpAddress, r.Port) ||
                                        !AreSettingsNotEmpty(r.IpAddress.Value, r.Port.Value, r.Login, r.Password))
                            .Bind(_ => opt.ThrowIfNone<InvalidOperationException>());
                        // Failed validation both shows errors and raises the not-applied event.
                        // Passing validation raises only the applied event.
                        return result.Match(sender => Task.WhenAll(
                                ShowErrors(r.IpAddress.Value, r.Port.Value, r.Login, r.Password, sender),
                                _eventHandler.Send(new ConnectionSettingsNotAppliedEvent
                                {
                                    SenderPluginUrn = Urn.FromNss(Constants.PluginName),
                                    ConnectionSettingsComponentUId = connectionSettingsComponentUId
                                })),
                            () => _eventHandler.Send(new ConnectionSettingsAppliedEvent
                            {
                                SenderPluginUrn = Urn.FromNss(Constants.PluginName),
                                ConnectionSettingsComponentUId = connectionSettingsComponentUId,
                                IpAddress = r.IpAddress.Value,
                                Port = r.Port.Value,
                                Login = r.Login,
                                Password = r.Password,
                            }));
                    });
            },
            () => Task.CompletedTask);
    }
    
    
    /// <summary>
    /// A field gets an error text only when it is null or empty. A value that is non-empty but
    /// invalid leaves every field error null and gets just the notification and the reset.
    /// </summary>
    private static Task ShowErrors(
        string ipAddress,
        string port,
        string login,
        string password,
        IAgent<IEditorPresenterMessage> presenter)
        => Task.WhenAll(
            presenter.Send(new UpdateConnectionSettingsErrors(
                LoginError: string.IsNullOrEmpty(login) ? Resources.EmptyLoginErrorMessage : null,
                PasswordError: string.IsNullOrEmpty(password) ? Resources.EmptyPasswordErrorMessage : null,
                IpError: string.IsNullOrEmpty(ipAddress) ? Resources.EmptyIpAddressErrorMessage : null,
                PortError: string.IsNullOrEmpty(port) ? Resources.EmptyPortErrorMessage : null)),
            presenter.Send(ShowNotification.WithError(Resources.IncorrectDeviceSettings, Resources.ConnectionСannotBeEstablished)),
            presenter.Send(new ResetDeviceInformation()));

    /// <summary>
    /// Reads as "at least one of the IP and port is invalid". Login and password have no validity
    /// flag, only an emptiness check.
    /// </summary>
    private static bool AreSettingsNotValid(SettingsData ipAddress, SettingsData port)
        => !ipAddress.IsValid || !port.IsValid;
    
    private static bool AreSettingsNotEmpty(string ipAddress, string port, string login, string password)
        => !string.IsNullOrEmpty(ipAddress) &&
           !string.IsNullOrEmpty(port) &&
           !string.IsNullOrEmpty(login) &&
           !string.IsNullOrEmpty(password);
}
