/*
 * A presenter message that carries a device IP address as a plain string, with no checks.
 */
namespace ConnectionSettings.Application.Messages
{
    /// <summary>
    /// Sends a single IP address to a panel.
    /// </summary>
    public sealed class UpdateDeviceIpAddress : IEditorPresenterMessage
    {
        public string DeviceIpAddress { get; }
        public UpdateDeviceIpAddress(string deviceIpAddress)
        {
            DeviceIpAddress = deviceIpAddress;
        }
    }
}
