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

internal partial class ApplyConnectionSettingsService : BaseAgent, IApplyConnectionSettingsService
{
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
        // The option is Some only when the settings are rejected, so Match's first branch
        // shows errors. For example, an empty login makes AreSettingsNotEmpty false, the
        // filter passes and ShowErrors runs. No not-applied event is raised on this path.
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
        // Nothing happens while a connection is already started. Otherwise the presenter is
        // switched to ConnectionStarted and shown the address before validation runs.
        return Prelude
            .Some()
            .Where(_ => r.ConnectionStatus != ConnectionStatus.ConnectionStarted)
            .Match(_ =>
            {
                var sender = r.Sender.AsOption();

                // The status and IP updates go out only when the result carries a sender. The
                // option is passed on so the error branch below can still use it.
                // With no sender the status updates are skipped. A rejection then throws
                // InvalidOperationException through ThrowIfNone, while acceptance still raises
                // the applied event.
                return sender.Tap(sender => Task.WhenAll(
                        sender.Send(new UpdateConnectionStatus(ConnectionStatus.ConnectionStarted, false, null)),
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
            // Each error text is null for a filled field, so only empty fields are flagged. The
            // arguments go login, password, address, port, which differs from this method's
            // parameter order. If only the validity check fails and every field is filled, all
            // four texts are null and only the notification and the reset appear.
            presenter.Send(new UpdateConnectionSettingsErrors(
                loginErrorMessage: string.IsNullOrEmpty(login) ? Resources.EmptyLoginErrorMessage : null,
                passwordErrorMessage: string.IsNullOrEmpty(password) ? Resources.EmptyPasswordErrorMessage : null,
                ipAddressErrorMessage: string.IsNullOrEmpty(ipAddress) ? Resources.EmptyIpAddressErrorMessage : null,
                portErrorMessage: string.IsNullOrEmpty(port) ? Resources.EmptyPortErrorMessage : null)),
            presenter.Send(ShowNotification.WithError(Resources.IncorrectDeviceSettings, Resources.ConnectionСannotBeEstablished)),
            presenter.Send(new ResetDeviceInformation()));
}
