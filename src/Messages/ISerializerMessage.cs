/*
 * Requests for the serializer agent and the results that come back from deserializing. Initialize,
 * Serialize and DeserializeFromFile carry a return header and a sender agent, and Serialize also
 * holds the address and port to store. DeserializeFromFileResult reports either the address and
 * port that were read or an exception. DeserializeResult is a plain address-and-port pair.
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

    public sealed class Initialize : Message<ReturnAddressHeader<EditorModule.Messages.CommandResults.CreateComponentByFileNamesResult>>, ISerializerMessage
    {
        public Guid ComponentUId { get; }
        public IAgent Sender { get; }
        public string FileName { get; }

        /// <summary>
        /// The constructor is internal, so code outside this assembly can receive an Initialize but
        /// cannot build one. Sender is optional and defaults to null.
        /// </summary>
        internal Initialize(ReturnAddressHeader<EditorModule.Messages.CommandResults.CreateComponentByFileNamesResult> header, Guid componentUId, string fileName, IAgent sender = null) : base(header)
        {
            ComponentUId = componentUId;
            FileName = fileName;
            Sender = sender;
        }
    }

    public sealed class Serialize : Message<ReturnAddressHeader<SuccessfulResult>>, ISerializerMessage
    {
        public Guid ComponentUId { get; }
        public string IpAddress { get; }
        public string Port { get; }
        public IAgent Sender { get; }
        
        /// <summary>
        /// Also internal; SaveSettingsService builds this with itself as Sender and the address and
        /// port values it got from the presenter.
        /// </summary>
        internal Serialize(ReturnAddressHeader<SuccessfulResult> header, Guid componentUId, string ipAddress, string port, IAgent sender = null) : base(header)
        {
            ComponentUId = componentUId;
            IpAddress = ipAddress;
            Port = port;
            Sender = sender;
        }
    }

    public sealed class DeserializeFromFile : Message<ReturnAddressHeader<SuccessfulResult>>, ISerializerMessage
    {
        public Guid ConnectionSettingsComponentUId { get; }
        public string FileName { get; }
        public IAgent Sender { get; }
        /// <summary>
        /// Unlike Initialize and Serialize, this type requires the sender. The componentUId
        /// argument is stored as ConnectionSettingsComponentUId.
        /// </summary>
        public DeserializeFromFile(ReturnAddressHeader<SuccessfulResult> header, Guid componentUId, string fileName, IAgent sender) : base(header)
        {
            ConnectionSettingsComponentUId = componentUId;
            FileName = fileName;
            Sender = sender;
        }
    }

    /// <summary>
    /// Carries only a component id, with no return header and no sender.
    /// </summary>
    public sealed class Deserialize : ISerializerMessage
    {
        public Guid ConnectionSettingsComponentUId { get; }
        public Deserialize(Guid connectionSettingsComponentUId)
        {
            ConnectionSettingsComponentUId = connectionSettingsComponentUId;
        }
    }

    public sealed class DeserializeFromFileResult : Message<ReturnAddressHeader<SuccessfulResult>>
    {
        public Option<Exception> Exception { get; }
        public Guid ConnectionSettingsComponentUId { get; }
        public string IpAddress { get; }
        public string Port { get; }

        /// <summary>
        /// The constructor is private, so AsSuccess and AsFailure are the only ways to build one.
        /// That keeps Exception and the address fields consistent with each other.
        /// </summary>
        private DeserializeFromFileResult(ReturnAddressHeader<SuccessfulResult> header, Option<Exception> exception, string ipAddress, string port, Guid connectionSettingsComponentUId) : base(header)
        {
            ConnectionSettingsComponentUId = connectionSettingsComponentUId;
            Exception = exception;
            IpAddress = ipAddress;
            Port = port;
        }
        /// <summary>
        /// On success Exception is Prelude.None, so an Exception that holds a value marks a
        /// failure.
        /// </summary>
        public static DeserializeFromFileResult AsSuccess(ReturnAddressHeader<SuccessfulResult> header, string ip, string port, Guid connectionSettingsComponentUId) => new(header, Prelude.None, ip, port, connectionSettingsComponentUId);
        /// <summary>
        /// On failure it stores the exception and leaves address and port blank. Exception, not the
        /// address fields, is what tells failure from success.
        /// </summary>
        public static DeserializeFromFileResult AsFailure(ReturnAddressHeader<SuccessfulResult> header, Exception exception, Guid connectionSettingsComponentUId) => new(header, exception, string.Empty, string.Empty, connectionSettingsComponentUId);
    }

    /// <summary>
    /// A plain address-and-port pair with no header and no exception.
    /// </summary>
    public sealed class DeserializeResult
    {
        public string IpAddress { get; }
        public string Port { get; }

        public DeserializeResult(string ipAddress, string port)
        {
            IpAddress = ipAddress;
            Port = port;
        }
    }
}
