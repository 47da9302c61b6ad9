/*
 * The reply a presenter gives to GetCurrentSettings. Login and password are plain strings, address
 * and port are SettingsData with a validity flag, and it adds the connection status and an
 * optional sender.
 */
using AgentModel.Contract;

namespace ConnectionSettings.Application.Messages
{
    /// <summary>
    /// IP address and port come with a validity flag while login and password are plain strings; Sender
    /// stays null unless one is given.
    /// </summary>
    public sealed class GetCurrentSettingsResult
    {
        public string Login { get; }
        public string Password { get; }
        public SettingsData IpAddress { get; }
        public SettingsData Port { get; }
        public IAgent<IEditorPresenterMessage>? Sender { get; }
        public ConnectionStatus ConnectionStatus { get; }
        /// <summary>
        /// Sender defaults to null when the caller does not supply one.
        /// </summary>
        public GetCurrentSettingsResult(string login, string password, SettingsData ipAddress, SettingsData port, ConnectionStatus connectionStatus, IAgent<IEditorPresenterMessage>? sender = null)
        {
            Login = login;
            Password = password;
            IpAddress = ipAddress;
            Port = port;
            ConnectionStatus = connectionStatus;
            Sender = sender;
        }
    }
}
