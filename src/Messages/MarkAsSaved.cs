/*
 * An empty message that tells a presenter its settings have been saved.
 */
namespace ConnectionSettings.Application.Messages
{
    public sealed class MarkAsSaved : IEditorPresenterMessage
    {
    }
}
