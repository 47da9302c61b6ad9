using System;
using System.Threading.Tasks;
using AgentModel;
using AgentModel.Contract;
using ConnectionSettings.Application.Messages;
using EditorModule.MessageSystem;
using FunctionalProgramming;

namespace ConnectionSettings.Application;

public sealed class SaveSettingsService : BaseAgent
{
    private readonly IReplyAgent<IPresenterManagerMessage> _presenterManager;
    private readonly IAgent<ISerializerMessage> _serializer;

    public SaveSettingsService(
        IAgent<Exception> errorHandler,
        IAgent<LogMessage> logAgent,
        IReplyAgent<IPresenterManagerMessage> presenterManager,
        IAgent<ISerializerMessage> serializer)
        : base(errorHandler, logAgent, null)
    {
        _presenterManager = presenterManager;
        _serializer = serializer;

        RegisterHandler<Save>(Handle);
        RegisterHandler<SerializeResult>(Handle);
    }

    private Task Handle(Save c)
    {
        // Saves what the presenter currently shows, not what is stored. A missing presenter or
        // missing settings throws before anything is serialized.
        return _presenterManager
            .Ask<IReplyAgent<IEditorPresenterMessage>>(new GetPresenterByComponentUId(c.ComponentUId))
            .Then(agent => agent ?? throw new InvalidOperationException())
            .Then(presenter => presenter.Ask<GetCurrentSettingsResult>(new GetCurrentSettings()))
            .Then(result => result ?? throw new InvalidOperationException())
            .Then(result => _serializer.Send(new Serialize(
                activityHeader: c.Header,
                settingsComponentUId: c.ComponentUId,
                login: result.Login,
                password: result.Password,
                ipAddress: result.IpAddress.Value,
                port: result.Port.Value,
                sender: this)));
    }

    private Task Handle(SerializeResult c)
    {
        // Unlike the Save path, a missing presenter here is tolerated and only skips MarkAsSaved.
        // The caller still receives SuccessfulResult, in parallel with the mark.
        return Task.WhenAll(
            _presenterManager
                .Ask<IAgent<IEditorPresenterMessage>>(new GetPresenterByComponentUId(c.ComponentUId))
                .Then(presenter => presenter
                    ?.Send(new MarkAsSaved()) ?? Task.CompletedTask),
            c.Header.ReturnChannel.Send(SuccessfulResult.Instance).AsTask()
        );
    }
}
