namespace ConnectionSettings.Application.Messages;
 
/// <summary>
/// Finds the panel by its project component id rather than by its access settings.
/// SaveSettingsService uses this to find the presenter of the component being saved.
/// </summary>
public sealed class GetPresenterByComponentUId : IPresenterManagerMessage
{
    public Guid ProjectComponentUId { get; }

    public GetPresenterByComponentUId(Guid projectComponentUId) => ProjectComponentUId = projectComponentUId;
}
