/*
 * Checks the rules at the edges of the plug-in on a fresh Plugin per test. These are which fields
 * get error text, repeated and invalid applies, a missing settings file, rollback of an unknown
 * component, which presenters a device event reaches and what state each event sets. IP and port
 * validation are checked through the presenter's GetCurrentSettings reply. Failures are read from
 * where each service reports them: the result channel, the error agent, the event handler or the
 * presenter's notification and error texts.
 */
using ConnectionSettings.Application.Messages;
using EditorModule.Messages.CommandResults;
using EditorModule.Messages.Events;
using EditorModule.MessageSystem;
using FunctionalProgramming;
using Ninject;
using Xunit;

namespace ConnectionSettings.Application.Tests;

public sealed class RuleTests : IDisposable
{
    private readonly Plugin _plugin = new();

    public void Dispose() => _plugin.Dispose();

    /// <summary>
    /// Resolves the service from the kernel on every use.
    /// </summary>
    private IApplyConnectionSettingsService Apply => _plugin.Kernel.Get<IApplyConnectionSettingsService>();

    [Fact]
    public async Task ApplyShowsErrorsWithTextOnlyForEmptyFields()
    {
        var invalidAddress = await _plugin.AddPresenter("admin", "secret", "999.1.1.1", "5000");
        // Every field is filled in but the address is flagged invalid; the assertions below expect
        // the failure without any field error text.
        await Apply.Apply(Guid.NewGuid(), new SettingsData("999.1.1.1", false), new SettingsData("5000", true), "admin", "secret", invalidAddress);

        var noLogin = await _plugin.AddPresenter("", "secret", "192.168.1.10", "5000");
        await Apply.Apply(Guid.NewGuid(), new SettingsData("192.168.1.10", true), new SettingsData("5000", true), "", "secret", noLogin);

        // Neither failed apply raises an applied or a not-applied event.
        Assert.Empty(_plugin.Events.Received);
        Assert.All([invalidAddress, noLogin], presenter =>
        {
            Assert.True(presenter.Notification!.IsFailure);
            // A failed apply leaves the device name at its unset value.
            Assert.Equal(Constants.UnsetDeviceInformation, presenter.DeviceInformation.DeviceName);
        });
        var errors = invalidAddress.Errors!;
        // An invalid but non-empty address gets no IpAddress error text.
        Assert.All([errors.LoginErrorMessage, errors.PasswordErrorMessage, errors.IpAddressErrorMessage, errors.PortErrorMessage], Assert.Null);
        errors = noLogin.Errors!;
        Assert.NotNull(errors.LoginErrorMessage);
        // Only the empty login gets text; the other fields stay without any.
        Assert.All([errors.PasswordErrorMessage, errors.IpAddressErrorMessage, errors.PortErrorMessage], Assert.Null);
    }

    [Fact]
    public async Task ApplyCurrentSettingsDoesNothingWhileTheConnectionIsStarting()
    {
        var componentUId = Guid.NewGuid();
        var presenter = await _plugin.AddNew(componentUId, _plugin.File("component.json"));
        await presenter.Send(new UpdateConnectionSettings("admin", "secret", "192.168.1.10", "5000"));

        await Apply.ApplyCurrentSettings(componentUId, _plugin.PresenterManager);
        // The first call leaves the connection starting, so this second call must add no event;
        // Single below checks that.
        await Apply.ApplyCurrentSettings(componentUId, _plugin.PresenterManager);

        Assert.Single(_plugin.Events.Received);
    }

    [Fact]
    public async Task ApplyCurrentSettingsWithInvalidSettingsRaisesTheNotAppliedEvent()
    {
        var componentUId = Guid.NewGuid();
        var presenter = await _plugin.AddNew(componentUId, _plugin.File("component.json"));
        // Port 80 is below 1024, so the settings are invalid.
        await presenter.Send(new UpdateConnectionSettings("admin", "secret", "192.168.1.10", "80"));

        await Apply.ApplyCurrentSettings(componentUId, _plugin.PresenterManager);

        // With invalid current settings, the service raises the not-applied event for the
        // component instead of the applied one.
        var notApplied = Assert.IsType<ConnectionSettingsNotAppliedEvent>(Assert.Single(_plugin.Events.Received));
        Assert.Equal(componentUId, notApplied.ConnectionSettingsComponentUId);
        Assert.True(presenter.Notification!.IsFailure);
    }

    [Fact]
    public async Task OpeningAMissingFileReportsAnErrorAndAddsAnEmptyPresenter()
    {
        var componentUId = Guid.NewGuid();
        var channel = new RecordingChannel<SuccessfulResult>();

        await _plugin.Kernel.Get<IOpenSettingsFromFileService>().Open(componentUId, _plugin.File("missing.json"), new(channel));

        // The FileNotFoundException comes back wrapped in a SystemErrorResult on the channel.
        Assert.IsType<FileNotFoundException>(Assert.IsType<SystemErrorResult>(Assert.Single(channel.Received)).Exception);
        var presenter = (await _plugin.Presenter(componentUId))!;
        // The open still registers a presenter for the id, with every setting empty.
        Assert.Equal(["", "", "", ""], [presenter.Login, presenter.Password, presenter.IpAddress, presenter.Port]);
    }

    [Fact]
    public async Task RollbackOfAnUnknownComponentReportsToTheChannelOrElseToTheErrorAgent()
    {
        var rollBack = _plugin.Kernel.Get<IRollBackService>();
        var channel = new RecordingChannel<RollbackComponentChangesResult>();

        // With a channel, the failure for an unknown id is reported there as a SystemErrorResult.
        await rollBack.Rollback(Guid.NewGuid(), Prelude.Some<IMessageChannel<RollbackComponentChangesResult>>(channel));
        // Prelude.None converts implicitly to an empty Option; with no channel, the failure goes
        // to the error agent instead.
        await rollBack.Rollback(Guid.NewGuid(), Prelude.None);

        Assert.IsType<SystemErrorResult>(Assert.Single(channel.Received));
        Assert.Single(_plugin.Errors.Received);
    }

    [Fact]
    public async Task DeviceEventsReachEveryPresenterWithEqualSettingsAndNoOther()
    {
        var first = await _plugin.AddPresenter("admin", "secret", "192.168.1.10", "5000");
        var second = await _plugin.AddPresenter("admin", "secret", "192.168.1.10", "5000");
        // Differs from the others only in the port, so the event must skip it.
        var other = await _plugin.AddPresenter("admin", "secret", "192.168.1.10", "5001");
        var service = _plugin.Agent(InjectingAgentType.UpdateDeviceInformationService);

        await service.Send(new DeviceConnectedEvent { Login = "admin", Password = "secret", IpAddress = "192.168.1.10", Port = "5000", DeviceName = "name" });

        // Two presenters with equal settings both take the event, not just the first one found.
        Assert.All([first, second], presenter => Assert.Equal(ConnectionStatus.Connected, presenter.ConnectionStatus));
        Assert.Equal(ConnectionStatus.Disconnected, other.ConnectionStatus);
        Assert.Null(other.Notification);
        // Skipping a presenter that does not match is not reported as an error.
        Assert.Empty(_plugin.Errors.Received);
    }

    [Fact]
    public async Task DeviceEventsSetTheStateThatEachOneNames()
    {
        var presenter = await _plugin.AddPresenter("admin", "secret", "192.168.1.10", "5000");
        var service = _plugin.Agent(InjectingAgentType.UpdateDeviceInformationService);
        // Reconnecting before each event gives every case the same connected starting state.
        Task Connect() => service.Send(new DeviceConnectedEvent { Login = "admin", Password = "secret", IpAddress = "192.168.1.10", Port = "5000", DeviceName = "name", IsAutorunMode = true });

        await Connect();
        await service.Send(new DeviceConnectionLostEvent { Login = "admin", Password = "secret", IpAddress = "192.168.1.10", Port = "5000", ErrorTitle = "lost", ErrorMessage = "gone" });
        // A lost connection marks the connection failed, clears autorun and leaves the
        // application-running state unknown.
        Assert.Equal((ConnectionStatus.ConnectionFailed, false, (bool?)null), (presenter.ConnectionStatus, presenter.IsAutorunMode, presenter.IsApplicationRunning));
        Assert.Equal("lost", presenter.Notification!.ErrorTitle);

        await Connect();
        await service.Send(new StartPollingFailedEvent { Login = "admin", Password = "secret", IpAddress = "192.168.1.10", Port = "5000", ErrorTitle = "polling", ErrorMessage = "failed" });
        // A polling failure reports the event's title and resets the device information, while the
        // status stays Connected.
        Assert.Equal(("polling", Constants.UnsetDeviceInformation, ConnectionStatus.Connected), (presenter.Notification!.ErrorTitle, presenter.DeviceInformation.DeviceName, presenter.ConnectionStatus));

        await Connect();
        await service.Send(new DeviceDisconnectedEvent { Login = "admin", Password = "secret", IpAddress = "192.168.1.10", Port = "5000" });
        // A disconnect resets the device information and leaves a notification that is not a
        // failure.
        Assert.Equal((Constants.UnsetDeviceInformation, false), (presenter.DeviceInformation.DeviceName, presenter.Notification!.IsFailure));
    }

    [Theory]
    [InlineData("192.168.1.10", true)]
    [InlineData("255.255.255.255", true)]
    [InlineData("256.1.1.1", false)]
    [InlineData("1.2.3", false)]
    [InlineData("1.2.3.4.5", false)]
    [InlineData("", false)]
    public async Task OnlyADottedIPv4AddressIsValid(string address, bool valid)
    {
        var presenter = await _plugin.AddPresenter("admin", "secret", address, "5000");

        // The presenter reports its own settings with validity worked out from the stored strings.
        var settings = await presenter.Ask<GetCurrentSettingsResult>(new GetCurrentSettings());

        Assert.Equal(valid, settings.IpAddress.IsValid);
        // The reply names the presenter that answered it.
        Assert.Same(presenter, settings.Sender);
    }

    [Theory]
    [InlineData("1024", true)]
    [InlineData("65535", true)]
    [InlineData("1023", false)]
    [InlineData("65536", false)]
    [InlineData("+5000", false)]
    [InlineData("", false)]
    public async Task OnlyAWholeNumberFrom1024To65535IsAValidPort(string port, bool valid)
    {
        var presenter = await _plugin.AddPresenter("admin", "secret", "192.168.1.10", port);

        var settings = await presenter.Ask<GetCurrentSettingsResult>(new GetCurrentSettings());

        Assert.Equal(valid, settings.Port.IsValid);
    }
}
