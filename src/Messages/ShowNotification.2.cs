namespace ConnectionSettings.Application.Messages;
 
/// <summary>
/// A notice is a failure only when both the title and the message are set; AsSuccess leaves both
/// null.
/// </summary>
public sealed class ShowNotification : IEditorPresenterMessage
{
    public string? ErrorTitle { get; }

    public string? ErrorMessage { get; }
 
    public bool IsFailure => ErrorMessage is not null && ErrorTitle is not null;

    private ShowNotification(string? errorTitle = null, string? errorMessage = null)
    {
        ErrorTitle = errorTitle;
        ErrorMessage = errorMessage;
    }

    public static ShowNotification AsSuccess() => 
        new();

    public static ShowNotification WithError(string errorTitle, string errorMessage) =>
        new(errorTitle, errorMessage);
}
