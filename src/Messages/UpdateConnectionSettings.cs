/*
 * A presenter message that carries an IP address and a port, both as unparsed strings.
 */
using AgentModel.Contract;

namespace ConnectionSettings.Application.Messages
{
    public sealed class UpdateConnectionSettings : IEditorPresenterMessage
    {
        public string IpAddress { get;}
        public string Port { get;}

        public UpdateConnectionSettings(string ipAddress, string port)
        {
            IpAddress = ipAddress;
            Port = port;
        }
    }
}
