/*
 * Builds the plug-in's Ninject kernel from ConnectionSettingsModule and binds the host's error
 * agent, log agent and event handler to recording objects, so tests can read what the plug-in
 * sends them. Each instance owns a fresh temporary folder for settings files, which Dispose
 * deletes along with the kernel. The helpers create presenters either through the add-new service
 * or by sending AddNewPresenter to the presenter manager. Both then look the presenter up again by
 * its component id.
 */
using AgentModel;
using AgentModel.Contract;
using ConnectionSettings.Application.Messages;
using EditorModule.Messages.CommandResults;
using EditorModule.MessageSystem;
using Ninject;

namespace ConnectionSettings.Application.Tests;

/// <summary>
/// The plug-in as the host joins it: the module in a kernel beside the recording host agents.
/// </summary>
internal sealed class Plugin : IDisposable
{
    private readonly string _folder = Directory.CreateTempSubdirectory().FullName;

    public Plugin()
    {
        // Property initializers run before this body, so Kernel has already loaded the module, and
        // Errors and Events exist when they are bound here.
        Kernel.Bind<IAgent<Exception>>().ToConstant(Errors);
        Kernel.Bind<IAgent<LogMessage>>().ToConstant(new RecordingAgent<LogMessage>());
        Kernel.Bind<IEventHandler>().ToConstant(Events);
    }

    public StandardKernel Kernel { get; } = new(new ConnectionSettingsModule());

    public RecordingAgent<Exception> Errors { get; } = new();

    public RecordingEventHandler Events { get; } = new();

    public IReplyAgent<IPresenterManagerMessage> PresenterManager => Kernel.Get<IReplyAgent<IPresenterManagerMessage>>();

    public IAgent Agent(InjectingAgentType type) => Kernel.Get<IAgent>(metadata => new InjectAgentAttribute(type).Matches(metadata));

    public string File(string name) => Path.Combine(_folder, name);

    /// <summary>
    /// Yields null when the presenter manager holds no presenter for the id.
    /// </summary>
    public async Task<EditorPresenter?> Presenter(Guid componentUId) =>
        await PresenterManager.Ask<EditorPresenter?>(new GetPresenterByComponentUId(componentUId));

    public async Task<EditorPresenter> AddNew(Guid componentUId, string fileName)
    {
        await Kernel.Get<IAddNewSettingsService>().AddNew(componentUId, fileName, new(new RecordingChannel<CreateComponentByFileNamesResult>()));
        return (await Presenter(componentUId))!;
    }

    public async Task<EditorPresenter> AddPresenter(string login, string password, string ipAddress, string port)
    {
        var componentUId = Guid.NewGuid();
        // A new Guid on every call means several presenters with equal settings can coexist, each
        // under its own id.
        await PresenterManager.Send(new AddNewPresenter(componentUId, login, password, ipAddress, port));
        return (await Presenter(componentUId))!;
    }

    public void Dispose()
    {
        Kernel.Dispose();
        Directory.Delete(_folder, true);
    }
}
