/*
 * Exercises the normal paths of the plug-in end to end. These are adding, opening, saving and
 * rolling back settings files, applying settings, device events, resetting, agent selection and
 * resource texts. xUnit builds a new PluginTests for each test and disposes it afterwards, so
 * every test gets its own kernel, recording agents and temporary folder. Each test drives a
 * service or agent resolved from the kernel. It then checks the results posted to a recording
 * channel, the events posted to the recording event handler, the files on disk and the presenter's
 * state.
 */
using AgentModel.Contract;
using ConnectionSettings.Application.Messages;
using EditorModule.Messages.CommandResults;
using EditorModule.Messages.Events;
using EditorModule.MessageSystem;
using EditorModule.MessageSystem.CommandHeaders;
using FunctionalProgramming;
using Ninject;
using Ninject.Planning.Bindings;
using Xunit;

namespace ConnectionSettings.Application.Tests;

public sealed class PluginTests : IDisposable
{
    private readonly Plugin _plugin = new();

    public void Dispose() => _plugin.Dispose();

    [Fact]
    public async Task AddNewInitializesTheFileAndRegistersAnEmptyPresenter()
    {
        var componentUId = Guid.NewGuid();
        var channel = new RecordingChannel<CreateComponentByFileNamesResult>();

        await _plugin.Kernel.Get<IAddNewSettingsService>().AddNew(componentUId, _plugin.File("new.json"), new(channel));

        // Single fails if the channel also got an error result, or got nothing at all.
        var result = Assert.IsType<CreateComponentByFileNamesResult>(Assert.Single(channel.Received));
        Assert.Equal(componentUId, result.Component!.UniqueId);
        var presenter = (await _plugin.Presenter(componentUId))!;
        Assert.Equal(["", "", "", ""], [presenter.Login, presenter.Password, presenter.IpAddress, presenter.Port]);
        // The file is created even though the new presenter holds only empty settings.
        Assert.True(File.Exists(_plugin.File("new.json")));
    }

    [Fact]
    public async Task OpenReadsTheFileIntoANewPresenter()
    {
        var fileName = _plugin.File("saved.json");
        File.WriteAllText(fileName, """{"Login":"admin","Password":"secret","IpAddress":"192.168.1.10","Port":"5000"}""");
        var componentUId = Guid.NewGuid();
        // The channel is typed for the base result, so the exact-type check below is what proves
        // that the open service answered with OpenComponentFromFileResult.
        var channel = new RecordingChannel<SuccessfulResult>();

        await _plugin.Kernel.Get<IOpenSettingsFromFileService>().Open(componentUId, fileName, new(channel));

        var result = Assert.IsType<OpenComponentFromFileResult>(Assert.Single(channel.Received));
        Assert.Equal(componentUId, result.Component!.UniqueId);
        var presenter = (await _plugin.Presenter(componentUId))!;
        Assert.Equal(["admin", "secret", "192.168.1.10", "5000"], [presenter.Login, presenter.Password, presenter.IpAddress, presenter.Port]);
    }

    [Fact]
    public async Task SaveWritesThePresenterSettingsAndMarksItSaved()
    {
        var componentUId = Guid.NewGuid();
        var fileName = _plugin.File("component.json");
        var presenter = await _plugin.AddNew(componentUId, fileName);
        // Changing the settings after AddNew marks the presenter unsaved, which is the
        // precondition for seeing Save flip IsSaved.
        await presenter.Send(new UpdateConnectionSettings("admin", "secret", "192.168.1.10", "5000"));
        Assert.False(presenter.IsSaved);
        var channel = new RecordingChannel<SuccessfulResult>();

        // Save is reached through the agent bound for SaveSettingsService, by message rather than
        // through a service interface.
        await _plugin.Agent(InjectingAgentType.SaveSettingsService).Send(new Save(new(channel), componentUId));

        Assert.Same(SuccessfulResult.Instance, Assert.Single(channel.Received));
        // Expects exact text: properties in the order Login, Password, IpAddress, Port and no
        // whitespace, so any change to serializer options breaks this check.
        Assert.Equal("""{"Login":"admin","Password":"secret","IpAddress":"192.168.1.10","Port":"5000"}""", File.ReadAllText(fileName));
        Assert.True(presenter.IsSaved);
    }

    [Fact]
    public async Task RollbackPushesTheSavedSettingsBackIntoThePresenter()
    {
        var fileName = _plugin.File("saved.json");
        File.WriteAllText(fileName, """{"Login":"admin","Password":"secret","IpAddress":"192.168.1.10","Port":"5000"}""");
        var componentUId = Guid.NewGuid();
        // Opening the file makes its contents the saved state that rollback restores to.
        await _plugin.Kernel.Get<IOpenSettingsFromFileService>().Open(componentUId, fileName, new(new RecordingChannel<SuccessfulResult>()));
        var presenter = (await _plugin.Presenter(componentUId))!;
        await presenter.Send(new UpdateConnectionSettings("user", "other", "10.0.0.1", "6000"));
        var channel = new RecordingChannel<RollbackComponentChangesResult>();

        // The type argument is given explicitly so the Option is typed for the channel interface
        // the service expects, not for RecordingChannel.
        await _plugin.Kernel.Get<IRollBackService>().Rollback(componentUId, Prelude.Some<IMessageChannel<RollbackComponentChangesResult>>(channel));

        var result = Assert.IsType<RollbackComponentChangesResult>(Assert.Single(channel.Received));
        Assert.Equal(componentUId, result.Component!.UniqueId);
        // The same presenter object gets the file's values back, overwriting the update made
        // above.
        Assert.Equal(["admin", "secret", "192.168.1.10", "5000"], [presenter.Login, presenter.Password, presenter.IpAddress, presenter.Port]);
    }

    [Fact]
    public async Task ApplyRaisesTheAppliedEventForValidCompleteSettings()
    {
        var componentUId = Guid.NewGuid();
        // AddPresenter uses its own Guid, so componentUId here belongs to no presenter; the event
        // must carry the id passed to Apply.
        var presenter = await _plugin.AddPresenter("admin", "secret", "192.168.1.10", "5000");

        await _plugin.Kernel.Get<IApplyConnectionSettingsService>().Apply(componentUId,
            new SettingsData("192.168.1.10", true), new SettingsData("5000", true), "admin", "secret", presenter);

        var applied = Assert.IsType<ConnectionSettingsAppliedEvent>(Assert.Single(_plugin.Events.Received));
        Assert.Equal(Constants.PluginName, applied.SenderPluginUrn!.Nss);
        Assert.Equal(componentUId, applied.ConnectionSettingsComponentUId);
        Assert.Equal(["admin", "secret", "192.168.1.10", "5000"], [applied.Login, applied.Password, applied.IpAddress, applied.Port]);
        // A successful apply leaves the presenter without a notification.
        Assert.Null(presenter.Notification);
    }

    [Fact]
    public async Task ApplyCurrentSettingsStartsTheConnectionAndRaisesTheAppliedEvent()
    {
        var componentUId = Guid.NewGuid();
        var presenter = await _plugin.AddNew(componentUId, _plugin.File("component.json"));
        await presenter.Send(new UpdateConnectionSettings("admin", "secret", "192.168.1.10", "5000"));

        // Unlike Apply, the settings here come from the presenter found through the presenter
        // manager.
        await _plugin.Kernel.Get<IApplyConnectionSettingsService>().ApplyCurrentSettings(componentUId, _plugin.PresenterManager);

        Assert.Equal(ConnectionStatus.ConnectionStarted, presenter.ConnectionStatus);
        Assert.Equal("192.168.1.10", presenter.DeviceIpAddress);
        var applied = Assert.IsType<ConnectionSettingsAppliedEvent>(Assert.Single(_plugin.Events.Received));
        Assert.Equal(componentUId, applied.ConnectionSettingsComponentUId);
    }

    [Fact]
    public async Task DeviceConnectedShowsTheDeviceOnTheMatchingPresenter()
    {
        // The device event below carries the same four settings, which is how it finds this
        // presenter.
        var presenter = await _plugin.AddPresenter("admin", "secret", "192.168.1.10", "5000");

        await _plugin.Agent(InjectingAgentType.UpdateDeviceInformationService).Send(new DeviceConnectedEvent
        {
            Login = "admin", Password = "secret", IpAddress = "192.168.1.10", Port = "5000",
            DeviceName = "name", DeviceVersion = "version", DeviceModel = "model", DeviceModification = "modification",
            IsAutorunMode = true, IsApplicationRunning = false
        });

        // Success still leaves a notification, just not a failed one.
        Assert.False(presenter.Notification!.IsFailure);
        var device = presenter.DeviceInformation;
        Assert.Equal(["name", "version", "model", "modification"], [device.DeviceName, device.DeviceVersion, device.DeviceModel, device.DeviceModification]);
        Assert.Equal((ConnectionStatus.Connected, true, false), (presenter.ConnectionStatus, presenter.IsAutorunMode, presenter.IsApplicationRunning));
    }

    [Fact]
    public async Task ResetMakesTheSerializerAndThePresenterManagerForgetEverything()
    {
        var componentUId = Guid.NewGuid();
        await _plugin.AddNew(componentUId, _plugin.File("component.json"));
        // The serializer already holds an entry for componentUId, written by AddNew above.
        var serializer = _plugin.Kernel.Get<IReplyAgent<ISerializerMessage>>();

        await serializer.Send(new Reset());
        // The serializer and the presenter manager are reset by separate messages; neither reset
        // reaches the other.
        await _plugin.PresenterManager.Send(new Reset());

        Assert.Null(await _plugin.Presenter(componentUId));
        var settings = await serializer.Ask<Option<DeserializeResult>>(new Deserialize(componentUId));
        // Match turns the Option into a bool, so false means Deserialize found nothing.
        Assert.False(settings.Match(_ => true, () => false));
    }

    [Fact]
    public void InjectAgentPicksTheAgentOfItsKindOnly()
    {
        // Passes the attribute's Matches method as the binding filter, the same check Plugin.Agent
        // uses.
        Func<IBindingMetadata, bool> Kind(InjectingAgentType type) => new InjectAgentAttribute(type).Matches;

        Assert.IsType<PresenterManager>(_plugin.Kernel.Get<IReplyAgent<IPresenterManagerMessage>>(Kind(InjectingAgentType.PresenterManager)));
        Assert.IsType<SaveSettingsService>(_plugin.Kernel.Get<IAgent>(Kind(InjectingAgentType.SaveSettingsService)));
        Assert.IsType<UpdateDeviceInformationService>(_plugin.Kernel.Get<IAgent>(Kind(InjectingAgentType.UpdateDeviceInformationService)));
        // The presenter manager is bound as a reply agent, not as IAgent, so asking IAgent for its
        // kind finds no binding.
        Assert.Throws<ActivationException>(() => _plugin.Kernel.Get<IAgent>(Kind(InjectingAgentType.PresenterManager)));
    }

    [Fact]
    public async Task TheErrorTextsLoadFromTheResources()
    {
        // Every field is empty and flagged invalid, so all four error texts and the failure
        // notification appear together.
        var presenter = await _plugin.AddPresenter("", "", "", "");

        await _plugin.Kernel.Get<IApplyConnectionSettingsService>().Apply(Guid.NewGuid(),
            new SettingsData("", false), new SettingsData("", false), "", "", presenter);

        var errors = presenter.Errors!;
        Assert.Equal("Invalid login", errors.LoginErrorMessage);
        Assert.Equal("Invalid password", errors.PasswordErrorMessage);
        // The expected strings must match the resource texts character for character.
        Assert.Equal("Incorrect ip address is specified. The correct record is e.g. 192.168.1.10", errors.IpAddressErrorMessage);
        Assert.Equal("Incorrect port is specified. The port number must be in the range from 1024 to 65535", errors.PortErrorMessage);
        Assert.Equal("Incorrect device settings", presenter.Notification!.ErrorTitle);
        Assert.StartsWith("Connection сannot be established.", presenter.Notification.ErrorMessage);
    }
}
