/*
 * Discards unsaved changes. It asks the serializer for the saved settings, asks the presenter
 * manager for the component's presenter, and pushes all four saved settings into that
 * presenter. Unlike the other services, it uses request and reply calls instead of registered
 * handlers.
 */
using System;
using System.Threading.Tasks;

using AgentModel.Contract;

using ConnectionSettings.Application.Messages;

using EditorModule.MessageSystem;
using EditorModule.Messages.CommandResults;

using FunctionalProgramming;
using static FunctionalProgramming.Prelude;

namespace ConnectionSettings.Application
{
    internal class RollBackService : IRollBackService
    {
        private readonly IReplyAgent<ISerializerMessage> _serializer;
        private readonly IReplyAgent<IPresenterManagerMessage> _presenterManager;
        /// <summary>
        /// Used only for failures when the caller supplied no return channel.
        /// </summary>
        private readonly IAgent<Exception> _errorHandler;

        public RollBackService(IReplyAgent<ISerializerMessage> serializer, IReplyAgent<IPresenterManagerMessage> presenterManager,
            IAgent<Exception> errorHandler)
        {
            _serializer = serializer;
            _presenterManager = presenterManager;
            _errorHandler = errorHandler;
        }

        public Task Rollback(Guid connectionSettingsComponentUId, Option<IMessageChannel<RollbackComponentChangesResult>> returnChannel)
        {
            // Rereads the stored settings and pushes them into the open presenter, discarding unsaved
            // edits.
            // Any exception in the chain, including a missing presenter, reaches OnFailure. The
            // error goes to the return channel as a SystemErrorResult, or to the error handler
            // when no channel was given. On success, a RollbackComponentChangesResult is sent only
            // if a channel exists.
            return TryCatch(() =>
                _serializer.Ask<Option<DeserializeResult>>(new Deserialize(connectionSettingsComponentUId))
                .Then(result => result.Unwrap())
                .Then(settings => _presenterManager.Ask<IAgent<IEditorPresenterMessage>>(new GetPresenterByComponentUId(connectionSettingsComponentUId))
                    .Then(agent => agent ?? throw new InvalidOperationException())
                    .Then(presenter => presenter.Send(new UpdateConnectionSettings(
                        settings.Login,
                        settings.Password,
                        settings.IpAddress,
                        settings.Port)))))
                .Tap(_ => returnChannel.Tap(async channel => await channel.Send(new RollbackComponentChangesResult
                {
                    Component = new EditorModule.Messages.ProjectComponent
                    {
                        UniqueId = connectionSettingsComponentUId
                    }
                })).Ignore())
                .OnFailure(ex => returnChannel.IfNone(() => _errorHandler.Send(ex)).Tap(async channel => await channel.Send(new SystemErrorResult(ex))).Ignore());
        }
    }
}
