/*
 * An empty message that tells a presenter its settings have been saved.
 */
namespace ConnectionSettings.Application.Messages
{
    /// <summary>
    /// Carries no data; the message type alone is the instruction.
    /// </summary>
    public sealed class MarkAsSaved : IEditorPresenterMessage
    {
    }
}
