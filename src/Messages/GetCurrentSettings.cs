/*
 * An empty request; SaveSettingsService expects a GetCurrentSettingsResult in reply.
 */
namespace ConnectionSettings.Application.Messages
{
    /// <summary>
    /// Carries no data; the reply is expected as a GetCurrentSettingsResult.
    /// </summary>
    public sealed class GetCurrentSettings : IEditorPresenterMessage
    {
    }
}
