using AgentModel.Contract;
using AgentModel.Messages;
using EditorModule.MessageSystem.CommandHeaders;
using EditorModule.Messages.CommandResults;

namespace ConnectionSettings.Application.Messages;

/// <summary>
/// The constructor is internal, so only this assembly can create it; Sender is optional and
/// defaults to null.
/// </summary>
public sealed class Initialize : Message<ReturnAddressHeader<CreateComponentByFileNamesResult>>, ISerializerMessage
{
    public Guid ComponentUId { get; }
	
    public IAgent? Sender { get; }

    public string FileName { get; }

    /// <summary>
    /// The constructor is internal, so code outside this assembly can receive an Initialize but
    /// cannot build one. Sender is optional and defaults to null.
    /// </summary>
    internal Initialize(ReturnAddressHeader<CreateComponentByFileNamesResult> header, Guid componentUId,
        string fileName, IAgent? sender = null) 
        : base(header)
    {
        ComponentUId = componentUId;
        FileName = fileName;
        Sender = sender;
    }
}
