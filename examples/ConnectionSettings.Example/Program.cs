// The host's part: a kernel with the stand-in host agents and the plug-in's module, then each of the
// plug-in's uses in turn, printing what each returned or showed.
using AgentModel;
using AgentModel.Contract;
using ConnectionSettings.Application;
using ConnectionSettings.Application.Messages;
using EditorModule.Messages.CommandResults;
using EditorModule.Messages.Events;
using EditorModule.MessageSystem;
using EditorModule.MessageSystem.CommandHeaders;
using Ninject;
using static FunctionalProgramming.Prelude;

// Exactly five arguments are required. Any other count prints the usage and exits with code 2
// before anything is built.
if (args.Length != 5)
{
    Console.Error.WriteLine("usage: ConnectionSettings.Example <settings file> <login> <password> <ip address> <port>");
    return 2;
}

var (fileName, login, password, ipAddress, port) = (args[0], args[1], args[2], args[3], args[4]);
// Both recorders are bound below as the host's error agent and event handler, so each step can
// read back what reached them.
var errors = new RecordingAgent<Exception>();
var events = new RecordingEventHandler();
using var kernel = new StandardKernel(new ConnectionSettingsModule());
kernel.Bind<IAgent<Exception>>().ToConstant(errors);
kernel.Bind<IAgent<LogMessage>>().ToConstant(new RecordingAgent<LogMessage>());
kernel.Bind<IEventHandler>().ToConstant(events);
// Host's parameters name agent kinds that match the metadata the module sets on its bindings, so
// the kernel passes in those singletons.
var host = kernel.Get<Host>();

var first = Guid.NewGuid();
var created = new RecordingChannel<CreateComponentByFileNamesResult>();
// The serializer writes empty settings to the file right away, replacing what it held. The first
// component's presenter starts with all four fields empty.
await kernel.Get<IAddNewSettingsService>().AddNew(first, fileName, new(created));
// Any exception the error agent recorded during the add ends the run with exit code 1.
if (errors.Received.Count > 0)
{
    Console.Error.WriteLine($"1. add failed: {errors.Received[0].Message}");
    return 1;
}
Print("1. add", created.Received, await Presenter(first));

// Entering the settings fills the presenter's four fields and clears its saved flag.
await (await Presenter(first)).Send(new UpdateConnectionSettings(login, password, ipAddress, port));
Print("2. enter the settings", [], await Presenter(first));

var saved = new RecordingChannel<SuccessfulResult>();
// Save reads what the presenter shows and writes it to the first component's file. The reply marks
// the presenter saved and also reaches the saved channel.
await host.SaveService.Send(new Save(new ReturnAddressHeader<SuccessfulResult>(saved), first));
Print("3. save", saved.Received, await Presenter(first));
Console.WriteLine($"   {fileName}: {File.ReadAllText(fileName)}");

var second = Guid.NewGuid();
var opened = new RecordingChannel<SuccessfulResult>();
// Opening the same file under a new id maps both components to one file. The second presenter gets
// the values read from that file.
await kernel.Get<IOpenSettingsFromFileService>().Open(second, fileName, new(opened));
Print("4. open the file as a second component", opened.Received, await Presenter(second));

// The edit changes only the second presenter. The rollback result and the printout show what that
// presenter holds afterwards.
await (await Presenter(second)).Send(new UpdateConnectionSettings("edited", "edited", "10.0.0.1", "1024"));
var rolledBack = new RecordingChannel<RollbackComponentChangesResult>();
await kernel.Get<IRollBackService>().Rollback(second, Some<IMessageChannel<RollbackComponentChangesResult>>(rolledBack));
Print("5. edit, then roll back", rolledBack.Received, await Presenter(second));

// The answer carries the address and port as SettingsData, with validity flags computed from the
// presenter's current text.
var current = await (await Presenter(first)).Ask<GetCurrentSettingsResult>(new GetCurrentSettings());
var apply = kernel.Get<IApplyConnectionSettingsService>();
// With valid, non-empty settings, Apply raises ConnectionSettingsAppliedEvent on the event
// recorder. Otherwise it only shows errors, a notification and a device reset on the first
// presenter.
await apply.Apply(first, current.IpAddress, current.Port, current.Login, current.Password, await Presenter(first));
Print("6a. apply the given settings", Drain(events.Received), await Presenter(first));

await apply.ApplyCurrentSettings(second, host.PresenterManager);
Print("6b. apply the current settings", Drain(events.Received), await Presenter(second));

// Every presenter whose login, password, address and port equal the event's values gets the
// success notice, these device details and the Connected status. Presenters with other values are
// left unchanged.
await host.DeviceInformationService.Send(new DeviceConnectedEvent
{
    Login = login, Password = password, IpAddress = ipAddress, Port = port,
    DeviceName = "Device", DeviceVersion = "1.0", DeviceModel = "Model", DeviceModification = "A",
    IsAutorunMode = true, IsApplicationRunning = true
});
Print("7. device connected", [], await Presenter(first));
Print("   (second component)", [], await Presenter(second));

// Both resets clear only in-memory state. The serializer forgets its file names and the presenter
// manager drops every presenter, while the file stays on disk.
await kernel.Get<IAgent<ISerializerMessage>>().Send(new Reset());
await host.PresenterManager.Send(new Reset());
// The lookup by id finds nothing in the emptied map, so this line reports that the presenter is
// gone.
Console.WriteLine($"8. reset: presenter of the first component {(await Presenter(first) is null ? "is gone" : "is still there")}");

foreach (var error in errors.Received)
    Console.WriteLine($"error agent: {error.Message}");
return 0;

// Each call asks the manager again, so a step sees the presenter as it is at that moment, or null
// when none is stored.
async Task<EditorPresenter> Presenter(Guid componentUId) =>
    await host.PresenterManager.Ask<EditorPresenter>(new GetPresenterByComponentUId(componentUId));

// Copies the list before clearing it, so the next step prints only the events raised during that
// step.
static List<object> Drain(List<object> received)
{
    var drained = received.ToList();
    received.Clear();
    return drained;
}

// For a null presenter, only the step and its messages are printed. The error and notification
// lines appear only once something has set them.
static void Print(string step, IEnumerable<object> received, EditorPresenter? presenter)
{
    Console.WriteLine(step);
    foreach (var message in received)
        Console.WriteLine($"   received {Describe(message)}");
    if (presenter is null)
        return;
    Console.WriteLine($"   presenter: login '{presenter.Login}', password '{presenter.Password}', address '{presenter.IpAddress}', " +
                      $"port '{presenter.Port}', saved {presenter.IsSaved}, status {presenter.ConnectionStatus}, " +
                      $"autorun {presenter.IsAutorunMode}, application running {presenter.IsApplicationRunning?.ToString() ?? "unknown"}, " +
                      $"device IP '{presenter.DeviceIpAddress}'");
    var device = presenter.DeviceInformation;
    Console.WriteLine($"   device: {device.DeviceName} {device.DeviceVersion} {device.DeviceModel} {device.DeviceModification}");
    if (presenter.Errors is { } errors)
        Console.WriteLine($"   field errors: login '{errors.LoginErrorMessage}', password '{errors.PasswordErrorMessage}', " +
                          $"address '{errors.IpAddressErrorMessage}', port '{errors.PortErrorMessage}'");
    if (presenter.Notification is { } notification)
        Console.WriteLine(notification.IsFailure
            ? $"   notification: {notification.ErrorTitle}: {notification.ErrorMessage}"
            : "   notification: success");
}

// Known results and events print their component id or settings. Any other message prints only its
// type name.
static string Describe(object message) => message switch
{
    CreateComponentByFileNamesResult r => $"CreateComponentByFileNamesResult for {r.Component?.UniqueId}",
    OpenComponentFromFileResult r => $"OpenComponentFromFileResult for {r.Component?.UniqueId}",
    RollbackComponentChangesResult r => $"RollbackComponentChangesResult for {r.Component?.UniqueId}",
    SystemErrorResult r => $"SystemErrorResult: {r.Exception.Message}",
    ConnectionSettingsAppliedEvent e => $"ConnectionSettingsAppliedEvent from {e.SenderPluginUrn?.Nss} for {e.ConnectionSettingsComponentUId}: " +
                                        $"{e.Login}/{e.Password} at {e.IpAddress}:{e.Port}",
    ConnectionSettingsNotAppliedEvent e => $"ConnectionSettingsNotAppliedEvent from {e.SenderPluginUrn?.Nss} for {e.ConnectionSettingsComponentUId}",
    _ => message.GetType().Name
};

/// <summary>
/// The host's own agents, picked among the module's bindings by their kind.
/// </summary>
sealed class Host(
    [InjectAgent(InjectingAgentType.PresenterManager)] IReplyAgent<IPresenterManagerMessage> presenterManager,
    [InjectAgent(InjectingAgentType.SaveSettingsService)] IAgent saveService,
    [InjectAgent(InjectingAgentType.UpdateDeviceInformationService)] IAgent deviceInformationService)
{
    public IReplyAgent<IPresenterManagerMessage> PresenterManager { get; } = presenterManager;
    public IAgent SaveService { get; } = saveService;
    public IAgent DeviceInformationService { get; } = deviceInformationService;
}
