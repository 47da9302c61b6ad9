/*
 * Messages handled by SaveSettingsService: Save starts saving one component and SerializeResult
 * completes it. Both carry the caller's ReturnAddressHeader, whose channel later receives
 * SuccessfulResult.
 */
using System;
using AgentModel.Messages;
using EditorModule.MessageSystem;
using EditorModule.MessageSystem.CommandHeaders;

namespace ConnectionSettings.Application.Messages
{
    /// <summary>
    /// A marker interface with no members; it only groups these two messages.
    /// </summary>
    public interface ISaveSettingsServiceMessage
    {
    }
    
    public sealed class Save : Message<ReturnAddressHeader<SuccessfulResult>>, ISaveSettingsServiceMessage
    {
        public Guid ComponentUId { get; }
        public Save(ReturnAddressHeader<SuccessfulResult> header, Guid componentUId) : base(header)
        {
            ComponentUId = componentUId;
        }
    }
    
    public sealed class SerializeResult : Message<ReturnAddressHeader<SuccessfulResult>>, ISaveSettingsServiceMessage
    {
        public Guid ComponentUId { get; }
        public SerializeResult(ReturnAddressHeader<SuccessfulResult> header, Guid componentUId) : base(header)
        {
            ComponentUId = componentUId;
        }
    }
}
