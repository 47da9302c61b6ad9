namespace ConnectionSettings.Application.Messages;

/// <summary>
/// Handled both by the serializer and by the presenter manager.
/// Reset implements both ISerializerMessage and IPresenterManagerMessage, so the same message
/// type can go to either agent.
/// </summary>
public sealed class Reset : ISerializerMessage, IPresenterManagerMessage;
