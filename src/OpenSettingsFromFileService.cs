/*
 * Opens a saved settings component. Open asks the serializer to read the file, and the serializer
 * replies with a DeserializeFromFileResult. Handle turns that result into a presenter and a reply
 * on the caller's channel.
 */
using System;
using System.Threading.Tasks;

using AgentModel;
using AgentModel.Contract;

using ConnectionSettings.Application.Messages;

using EditorModule.Messages.CommandResults;

using FunctionalProgramming;

namespace ConnectionSettings.Application
{
    internal sealed partial class OpenSettingsFromFileService : BaseAgent, IOpenSettingsFromFileService
    {
        private readonly IAgent<ISerializerMessage> _serializer;
        private readonly IAgent<IPresenterManagerMessage> _presenterManager;

        public OpenSettingsFromFileService(IAgent<Exception> errorHandler, IAgent<LogMessage> logger, IAgent<ISerializerMessage> serializer,
            IAgent<IPresenterManagerMessage> presenterManager) : base(errorHandler, logger)
        {
            _serializer = serializer;
            _presenterManager = presenterManager;
            // Must be registered before any Open call so that the serializer's reply has a
            // handler.
            RegisterHandler<DeserializeFromFileResult>(Handle);
        }
    }
}
