/*
 * Serializer request to load one component's connection settings from a named file, with a
 * return-address header expecting a SuccessfulResult and the agent that sent it.
 */
using AgentModel.Contract;
using AgentModel.Messages;
using EditorModule.MessageSystem;
using EditorModule.MessageSystem.CommandHeaders;

namespace ConnectionSettings.Application.Messages;

public sealed class DeserializeFromFile : Message<ReturnAddressHeader<SuccessfulResult>>, ISerializerMessage
{
    public Guid ConnectionSettingsComponentUId { get; }
	
    public string FileName { get; }
	
    /// <summary>
    /// Non-nullable here, while Initialize and Serialize let the sender default to null.
    /// </summary>
    public IAgent Sender { get; }
	
    /// <summary>
    /// The componentUId argument is stored as ConnectionSettingsComponentUId.
    /// </summary>
    public DeserializeFromFile(ReturnAddressHeader<SuccessfulResult> header, Guid componentUId, string fileName, IAgent sender)
        : base(header)
    {
        ConnectionSettingsComponentUId = componentUId;
        FileName = fileName;
        Sender = sender;
    }
}
