namespace ConnectionSettings.Application.Messages;

/// <summary>
/// A marker interface with no members; it types the messages an
/// IAgent&lt;IEditorPresenterMessage&gt; accepts.
/// </summary>
public interface IEditorPresenterMessage;
