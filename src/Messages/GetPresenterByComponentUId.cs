namespace ConnectionSettings.Application.Messages;
 
/// <summary>
/// Finds the panel by its project component id rather than by its access settings.
/// </summary>
public sealed class GetPresenterByComponentUId : IPresenterManagerMessage
{
    public Guid ProjectComponentUId { get; }

    public GetPresenterByComponentUId(Guid projectComponentUId) => ProjectComponentUId = projectComponentUId;
}
