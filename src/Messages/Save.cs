/*
 * Request to the save-settings service to save one component, named by its id, with a
 * return-address header expecting a SuccessfulResult.
 */
using AgentModel.Messages;
using EditorModule.MessageSystem;
using EditorModule.MessageSystem.CommandHeaders;

namespace ConnectionSettings.Application.Messages;

public sealed class Save : Message<ReturnAddressHeader<SuccessfulResult>>, ISaveSettingsServiceMessage
{
    public Guid ComponentUId { get; }
    
    public Save(ReturnAddressHeader<SuccessfulResult> header, Guid componentUId)
        : base(header) =>
        ComponentUId = componentUId;
}
