using System;
using System.Threading.Tasks;
using AgentModel;
using AgentModel.Contract;
using ConnectionSettings.Application.Messages;
using EditorModule.MessageSystem.CommandHeaders;
using EditorModule.MessageSystem;
using EditorModule.Messages;
using EditorModule.Messages.CommandResults;
using Ninject;

namespace ConnectionSettings.Application;

internal sealed class AddNewSettingsService : BaseAgent, IAddNewSettingsService
{
    private readonly IAgent<ISerializerMessage> _serializer;
    private readonly IAgent<IPresenterManagerMessage> _presenterManager;

    public AddNewSettingsService(
        [Inject(agentType: InjectingAgentType.ErrorHandler)] IAgent<Exception> errorHandler,
        [Inject(agentType: InjectingAgentType.Logger)] IAgent<LogMessage> logAgent,
        [Inject(ConnectionSettingsDiKeys.SerializerAgent)] IAgent<ISerializerMessage> serializer,
        [Inject(ConnectionSettingsDiKeys.PresenterManager)] IAgent<IPresenterManagerMessage> presenterManager)
        : base(errorHandler, logAgent, null)
    {
        _serializer = serializer;
        _presenterManager = presenterManager;

        RegisterHandler<InitializeResult>(Handle);
    }

    public Task AddNew(
        Guid connectionSettingsComponentUId,
        string fileName,
        ReturnAddressHeader<CreateComponentByFileNamesResult> resultChannel)
    {
        // The serializer replies with an InitializeResult to this agent, and the registered
        // handler then finishes the request on the given result channel.
        return _serializer.Send(new Initialize(
            resultChannel: resultChannel,
            settingsComponentUId: connectionSettingsComponentUId,
            fileName: fileName,
            sender: this));
    }

    /// <summary>
    /// Runs when initialization is done. A presenter with all four fields empty is created at the
    /// same time as the new component's id is returned to the caller.
    /// </summary>
    private Task Handle(InitializeResult c)
    {
        return Task.WhenAll(
            _presenterManager.Send(new AddNewPresenter(
                settingsComponentUId: c.ComponentUId, 
                login: string.Empty,
                password: string.Empty,
                ipAddress: string.Empty,
                port: string.Empty)),
            c.Header.ReturnChannel.Send(new CreateComponentByFileNamesResult
            {
                Component = new ProjectComponent
                {
                    UniqueId = c.ComponentUId,
                }
            }).AsTask());
    }
}
