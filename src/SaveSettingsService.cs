/*
 * Saves one component's connection settings in two message round trips. A Save finds the
 * component's presenter, asks it for its current settings and sends the address and port to the
 * serializer. A later SerializeResult marks that presenter as saved and confirms to the original
 * caller through the header it carried.
 */
using System;
using System.Threading.Tasks;
using AgentModel;
using AgentModel.Contract;
using ConnectionSettings.Application.Messages;
using EditorModule.MessageSystem;
using EditorModule.MessageSystem.CommandHeaders;
using FunctionalProgramming;

namespace ConnectionSettings.Application
{
    public sealed class SaveSettingsService : BaseAgent
    {
        private readonly IReplyAgent<IPresenterManagerMessage> _presenterManager;
        private readonly IAgent<ISerializerMessage> _serializer;

        public SaveSettingsService(IAgent<Exception> errorHandler, IAgent<LogMessage> logAgent, 
            IReplyAgent<IPresenterManagerMessage> presenterManager, IAgent<ISerializerMessage> serializer) : base(errorHandler, logAgent)
        {
            _presenterManager = presenterManager;
            _serializer = serializer;
            
            RegisterHandler<Save>(Handle);
            RegisterHandler<SerializeResult>(Handle);
        }
        
        /// <summary>
        /// Each Then step waits for the one before it. A missing presenter or settings reply throws
        /// and ends the chain before anything reaches the serializer. The service passes itself as
        /// Sender, so the serializer has this agent to address its reply to.
        /// </summary>
        private Task Handle(Save c) => _presenterManager
            .Ask<IReplyAgent<IEditorPresenterMessage>>(new GetPresenterByComponentUId(c.ComponentUId))
            .Then(agent => agent ?? throw new InvalidOperationException())
            .Then(presenter => presenter.Ask<GetCurrentSettingsResult>(new GetCurrentSettings()))
            .Then(result => result ?? throw new InvalidOperationException())
            .Then(result => _serializer.Send(new Serialize(c.Header, c.ComponentUId, result.IpAddress.Value, result.Port.Value, this)));

        /// <summary>
        /// Marking the presenter and replying to the caller run at the same time. A presenter that
        /// is no longer found is skipped, but the caller still gets SuccessfulResult.
        /// </summary>
        private Task Handle(SerializeResult c) => Task.WhenAll(
            _presenterManager.Ask<IAgent<IEditorPresenterMessage>>(new GetPresenterByComponentUId(c.ComponentUId))
                .Then(presenter => presenter?.Send(new MarkAsSaved()) ?? Task.CompletedTask), 
            c.Header.ReturnChannel.Send(SuccessfulResult.Instance).AsTask());
    }
}
