/*
 * An empty request; SaveSettingsService expects a GetCurrentSettingsResult in reply.
 */
namespace ConnectionSettings.Application.Messages
{
    public sealed class GetCurrentSettings : IEditorPresenterMessage
    {
    }
}
