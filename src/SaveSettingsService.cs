/*
 * Saves one component's connection settings in two message round trips. A Save finds the
 * component's presenter, asks it for its current settings and sends all four settings to the
 * serializer. A later SerializeResult marks that presenter as saved and confirms to the original
 * caller through the header it carried.
 */
using System;
using System.Threading.Tasks;
using AgentModel;
using AgentModel.Contract;
using ConnectionSettings.Application.Messages;
using EditorModule.MessageSystem;
using EditorModule.MessageSystem.CommandHeaders;
using FunctionalProgramming;

namespace ConnectionSettings.Application
{
    public sealed partial class SaveSettingsService : BaseAgent
    {
        private readonly IReplyAgent<IPresenterManagerMessage> _presenterManager;
        private readonly IAgent<ISerializerMessage> _serializer;

        public SaveSettingsService(IAgent<Exception> errorHandler, IAgent<LogMessage> logAgent, 
            IReplyAgent<IPresenterManagerMessage> presenterManager, IAgent<ISerializerMessage> serializer) : base(errorHandler, logAgent)
        {
            _presenterManager = presenterManager;
            _serializer = serializer;
            
            RegisterHandler<Save>(Handle);
            RegisterHandler<SerializeResult>(Handle);
        }
    }
}
