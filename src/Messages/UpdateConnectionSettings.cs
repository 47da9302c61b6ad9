/*
 * A presenter message that carries a login, a password, an IP address and a port, all as unparsed
 * strings.
 */
using AgentModel.Contract;

namespace ConnectionSettings.Application.Messages
{
    public sealed partial class UpdateConnectionSettings : IEditorPresenterMessage
    {
        public string IpAddress { get;}
        public string Port { get;}
    }
}
