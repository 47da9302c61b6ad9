/*
 * A contract for rolling back a component's changes. The result channel is optional, so a rollback
 * can run with no reply at all.
 */
using System;
using System.Threading.Tasks;
using EditorModule.MessageSystem;
using EditorModule.Messages.CommandResults;
using FunctionalProgramming;

namespace ConnectionSettings.Application
{
    /// <summary>
    /// Works per connection settings component.
    /// </summary>
    public interface IRollBackService
    {
        Task Rollback(Guid connectionSettingsComponentUId, Option<IMessageChannel<RollbackComponentChangesResult>> returnChannel);
    }
}
