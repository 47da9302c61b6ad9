/*
 * Creates a new connection settings component in two steps. AddNew asks the serializer agent to
 * initialize the component. The serializer later replies with an InitializeResult, and Handle
 * turns that reply into a blank presenter and an answer on the caller's channel.
 */
using System;
using System.Threading.Tasks;

using AgentModel;
using AgentModel.Contract;

using ConnectionSettings.Application.Messages;

using EditorModule.Messages.CommandResults;

namespace ConnectionSettings.Application
{
    internal sealed partial class AddNewSettingsService : BaseAgent, IAddNewSettingsService
    {
        private readonly IAgent<ISerializerMessage> _serializer;
        private readonly IAgent<IPresenterManagerMessage> _presenterManager;

        public AddNewSettingsService(IAgent<Exception> errorHandler, IAgent<LogMessage> logAgent, IAgent<ISerializerMessage> serializer,
            IAgent<IPresenterManagerMessage> presenterManager) : base(errorHandler, logAgent)
        {
            _serializer = serializer;
            _presenterManager = presenterManager;

            // This registration routes the serializer's reply to Handle; without it the reply to
            // AddNew's request would go unhandled.
            RegisterHandler<InitializeResult>(Handle);
        }
    }
}
