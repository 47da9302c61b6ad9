/*
 * A presenter message that carries one error text for each connection field: login, password, IP
 * address and port.
 */
namespace ConnectionSettings.Application.Messages
{
    /// <summary>
    /// One text per field; each string holds the error text to show for login, password, IP address
    /// or port.
    /// </summary>
    public sealed class UpdateConnectionSettingsErrors : IEditorPresenterMessage
    {
        public string LoginErrorMessage { get;}
        public string PasswordErrorMessage { get; }
        public string IpAddressErrorMessage { get; }
        public string PortErrorMessage { get; }

        /// <summary>
        /// Each argument is stored in the property of the same position, as given. Null or empty
        /// texts are not checked here.
        /// </summary>
        public UpdateConnectionSettingsErrors(string loginErrorMessage, string passwordErrorMessage,
            string ipAddressErrorMessage, string portErrorMessage)
        {
            LoginErrorMessage = loginErrorMessage;
            PasswordErrorMessage = passwordErrorMessage;
            IpAddressErrorMessage = ipAddressErrorMessage;
            PortErrorMessage = portErrorMessage;
        }
    }
}
