using AgentModel.Contract;
using AgentModel.Messages;
using EditorModule.MessageSystem.CommandHeaders;
using EditorModule.Messages.CommandResults;

namespace ConnectionSettings.Application.Messages;

/// <summary>
/// Carries the component id and file name forward, with the header that says where the creation
/// result must be sent.
/// </summary>
public sealed class InitializeResult : Message<ReturnAddressHeader<CreateComponentByFileNamesResult>>
{
    public Guid ComponentUId { get; }
	
    public string FileName { get; }
	
    public InitializeResult(ReturnAddressHeader<CreateComponentByFileNamesResult> header, Guid componentUId, string fileName) 
        : base(header)
    {
        ComponentUId = componentUId;
        FileName = fileName;
    }
}
