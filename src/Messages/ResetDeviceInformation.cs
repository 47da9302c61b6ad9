/*
 * An empty presenter message sent when a device disconnects or polling fails.
 */
namespace ConnectionSettings.Application.Messages
{
    public sealed class ResetDeviceInformation : IEditorPresenterMessage
    {
    }
}
