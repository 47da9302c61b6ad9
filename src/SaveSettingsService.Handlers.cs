using System;
using System.Threading.Tasks;
using AgentModel;
using AgentModel.Contract;
using ConnectionSettings.Application.Messages;
using EditorModule.MessageSystem;
using FunctionalProgramming;

namespace ConnectionSettings.Application;

public sealed partial class SaveSettingsService : BaseAgent
{
    /// <summary>
    /// Each Then step waits for the one before it. A missing presenter or settings reply throws
    /// and ends the chain before anything reaches the serializer. The service passes itself as
    /// Sender, so the serializer has this agent to address its reply to.
    /// </summary>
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
                header: c.Header,
                componentUId: c.ComponentUId,
                login: result.Login,
                password: result.Password,
                ipAddress: result.IpAddress.Value,
                port: result.Port.Value,
                sender: this)));
    }

    /// <summary>
    /// Marking the presenter and replying to the caller run at the same time. A presenter that
    /// is no longer found is skipped, but the caller still gets SuccessfulResult.
    /// </summary>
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
