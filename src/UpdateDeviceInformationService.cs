/*
 * Turns device connection events into view updates. Each handler asks the presenter manager for
 * the presenter whose login, password, address and port match the event. It then sends that
 * presenter messages in a fixed order, chained with Then so each send finishes before the next
 * begins. When the lookup yields no presenter, Match takes the second branch and the event is
 * ignored.
 */
using System;
using System.Threading.Tasks;
using AgentModel;
using AgentModel.Contract;
using ConnectionSettings.Application.Messages;
using EditorModule.Messages.Events;
using FunctionalProgramming;

namespace ConnectionSettings.Application
{
    public partial class UpdateDeviceInformationService : BaseAgent
    {
        public UpdateDeviceInformationService(IAgent<Exception> errorHandler, IAgent<LogMessage> logAgent, IReplyAgent<IPresenterManagerMessage> presenterManager) : base(errorHandler, logAgent)
        {
            _presenterManager = presenterManager;
            // All four handlers share the name Handle; the overload is picked by the event type given
            // to RegisterHandler.
            RegisterHandler<DeviceConnectedEvent>(Handle);
            RegisterHandler<DeviceConnectionLostEvent>(Handle);
            RegisterHandler<StartPollingFailedEvent>(Handle);
            RegisterHandler<DeviceDisconnectedEvent>(Handle);
        }
    }
}
