/*
 * A presenter message that carries a device IP address as a plain string, with no checks.
 */
namespace ConnectionSettings.Application.Messages
{
    public sealed class UpdateDeviceIpAddress : IEditorPresenterMessage
    {
        public string DeviceIpAddress { get; }
        public UpdateDeviceIpAddress(string deviceIpAddress)
        {
            DeviceIpAddress = deviceIpAddress;
        }
    }
}
