/*
 * Requests for the serializer agent and the results that come back from deserializing. Initialize,
 * Serialize and DeserializeFromFile carry a return header and a sender agent, and Serialize also
 * holds the login, password, address and port to store. DeserializeFromFileResult reports either
 * the four settings that were read or an exception. DeserializeResult is a plain set of the four.
 */
using System;
using AgentModel.Contract;
using AgentModel.Messages;
using EditorModule.MessageSystem;
using EditorModule.MessageSystem.CommandHeaders;
using FunctionalProgramming;

namespace ConnectionSettings.Application.Messages
{
    /// <summary>
    /// A marker interface with no members; it types the messages an
    /// IAgent&lt;ISerializerMessage&gt; accepts.
    /// </summary>
    public interface ISerializerMessage
    {
        
    }
}
