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
