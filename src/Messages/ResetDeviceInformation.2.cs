namespace ConnectionSettings.Application.Messages;

/// <summary>
/// Carries no data; panels clear the shown device details.
/// </summary>
public sealed class ResetDeviceInformation : IEditorPresenterMessage;
