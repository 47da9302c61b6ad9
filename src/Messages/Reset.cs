namespace ConnectionSettings.Application.Messages;

/// <summary>
/// Handled both by the serializer and by the presenter manager.
/// </summary>
public sealed class Reset : ISerializerMessage, IPresenterManagerMessage;
