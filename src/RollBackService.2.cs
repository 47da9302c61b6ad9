using System;
using System.Threading.Tasks;
using AgentModel.Contract;
using ConnectionSettings.Application.Messages;
using FunctionalProgramming;

namespace ConnectionSettings.Application;

internal class RollBackService : IRollBackService
{
    private readonly IReplyAgent<ISerializerMessage> _serializer;
    private readonly IReplyAgent<IPresenterManagerMessage> _presenterManager;

    public RollBackService(
        IReplyAgent<ISerializerMessage> serializer,
        IReplyAgent<IPresenterManagerMessage> presenterManager)
    {
        _serializer = serializer;
        _presenterManager = presenterManager;
    }

    public Task Rollback(Guid connectionSettingsComponentUId)
    {
        // Rereads the stored settings and pushes them into the open presenter, discarding unsaved
        // edits. A null result at either step throws and faults the task.
        return _serializer
            .Ask<DeserializeResult>(new Deserialize(connectionSettingsComponentUId))
            .Then(result => result ?? throw new InvalidOperationException())
            .Then(settings => _presenterManager
                .Ask<IAgent<IEditorPresenterMessage>>(new GetPresenterByComponentUId(connectionSettingsComponentUId))
                .Then(agent => agent ?? throw new InvalidOperationException())
                .Then(presenter =>
                    presenter.Send(new UpdateConnectionSettings(
                        settings.Login,
                        settings.Password,
                        settings.IpAddress,
                        settings.Port))));
    }
}
