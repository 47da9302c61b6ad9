/*
 * A presenter notice that is either a success with no text or an error with a title and message.
 */
namespace ConnectionSettings.Application.Messages
{
    /// <summary>
    /// A notice is a failure only when both the title and the message are set; AsSuccess leaves both
    /// null.
    /// </summary>
    public sealed class ShowNotification : IEditorPresenterMessage
    {
        public string? ErrorTitle { get; }
        public string? ErrorMessage { get; }
        /// <summary>
        /// This is true only when both texts are non-null. AsSuccess gives false, and so does
        /// WithError("Title", null).
        /// </summary>
        public bool IsFailure => ErrorMessage != null && ErrorTitle != null;
        private ShowNotification(string? errorTitle = null, string? errorMessage = null)
        {
            ErrorTitle = errorTitle;
            ErrorMessage = errorMessage;
        }
        
        public static ShowNotification AsSuccess() => 
            new ();
        public static ShowNotification WithError(string errorTitle, string errorMessage) => 
            new (errorTitle, errorMessage);
    }
}
