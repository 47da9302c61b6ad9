/*
 * Carries a component id and a file name with a return header whose channel accepts a
 * CreateComponentByFileNamesResult. These are the same fields as the serializer's Initialize
 * request.
 */
using System;
using AgentModel.Messages;
using EditorModule.Messages.CommandResults;

namespace ConnectionSettings.Application.Messages
{
    /// <summary>
    /// Carries the component id and file name forward, with the header that says where the creation
    /// result must be sent.
    /// </summary>
    public sealed class InitializeResult : Message<EditorModule.MessageSystem.CommandHeaders.ReturnAddressHeader<CreateComponentByFileNamesResult>>
    {
        public Guid ComponentUId { get; }
        public string FileName { get; }
        
        public InitializeResult(EditorModule.MessageSystem.CommandHeaders.ReturnAddressHeader<CreateComponentByFileNamesResult> header, Guid componentUId, string fileName) : base(header)
        {
            ComponentUId = componentUId;
            FileName = fileName;
        }
    }
}
