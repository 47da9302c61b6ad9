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
}
