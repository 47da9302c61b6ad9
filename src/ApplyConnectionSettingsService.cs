/*
 * Checks the device address, port, login and password, then either raises an applied event or
 * shows errors on the editor presenter. Apply checks values passed in directly.
 * ApplyCurrentSettings first asks the presenter manager for the component's presenter, asks that
 * presenter for its current settings and hands them to Handle. Both paths use ShowErrors and the
 * same two checks, so settings are accepted only if the address and port are valid and all four
 * strings are non-empty.
 */
using System;
using System.Threading.Tasks;

using AgentModel;
using AgentModel.Contract;

using ConnectionSettings.Application.Messages;

using EditorModule.MessageSystem;
using EditorModule.Messages.Events;

using FunctionalProgramming;
using static FunctionalProgramming.Prelude;

namespace ConnectionSettings.Application
{
    internal partial class ApplyConnectionSettingsService : BaseAgent, IApplyConnectionSettingsService
    {
        private readonly IEventHandler _eventHandler;

        public ApplyConnectionSettingsService(IAgent<Exception> errorHandler, IAgent<LogMessage> logAgent, IEventHandler eventHandler)
            : base(errorHandler, logAgent)
        {
            _eventHandler = eventHandler;
        }

        /// <summary>
        /// A missing presenter or a null settings reply throws InvalidOperationException, so the
        /// returned task faults instead of continuing.
        /// </summary>
        public Task ApplyCurrentSettings(Guid connectionSettingsComponentUId, IReplyAgent<IPresenterManagerMessage> presenterManager)
        {
            // Either lookup failing with null throws, so a component that has no presenter or no
            // current settings faults the returned task.
            return presenterManager
                .Ask<IReplyAgent<IEditorPresenterMessage>>(new GetPresenterByComponentUId(connectionSettingsComponentUId))
                .Then(agent => agent ?? throw new InvalidOperationException())
                .Then(editorPresenter => editorPresenter
                    .Ask<GetCurrentSettingsResult>(new GetCurrentSettings())
                    .Then(result => result ?? throw new InvalidOperationException())
                    .Then(result => Handle(result, connectionSettingsComponentUId)));
        }

        /// <summary>
        /// Reads as "at least one of the IP and port is invalid". Login and password have no validity
        /// flag, only an emptiness check.
        /// </summary>
        private static bool AreSettingsNotValid(SettingsData ipAddress, SettingsData port)
        {
            // Validity comes from SettingsData.IsValid and is separate from the emptiness check
            // below.
            return !ipAddress.IsValid || !port.IsValid;
        }

        private static bool AreSettingsNotEmpty(string ipAddress, string port, string login, string password)
        {
            // True only when all four strings are non-null and non-empty.
            return !(string.IsNullOrEmpty(ipAddress)
                || string.IsNullOrEmpty(port)
                || string.IsNullOrEmpty(login)
                || string.IsNullOrEmpty(password));
        }
    }
}
