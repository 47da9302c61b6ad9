namespace ConnectionSettings.Application;

/// <summary>
/// Works per connection settings component.
/// </summary>
public interface IRollBackService
{
    Task Rollback(Guid connectionSettingsComponentUId);
}
