/*
 * Message to the save-settings service naming the component a serialization concerns, with a
 * return-address header typed for a SuccessfulResult.
 */
using AgentModel.Messages;
using EditorModule.MessageSystem;
using EditorModule.MessageSystem.CommandHeaders;

namespace ConnectionSettings.Application.Messages;

public sealed class SerializeResult : Message<ReturnAddressHeader<SuccessfulResult>>, ISaveSettingsServiceMessage
{
    public Guid ComponentUId { get; }
    public SerializeResult(ReturnAddressHeader<SuccessfulResult> header, Guid componentUId)
        : base(header) =>
        ComponentUId = componentUId;
}
