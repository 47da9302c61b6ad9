/*
 * An empty presenter message sent when a device disconnects or polling fails.
 */
namespace ConnectionSettings.Application.Messages
{
    /// <summary>
    /// Carries no data; panels clear the shown device details.
    /// </summary>
    public sealed class ResetDeviceInformation : IEditorPresenterMessage
    {
    }
}
