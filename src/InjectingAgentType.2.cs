namespace ConnectionSettings.Application;

/// <summary>
/// Names the agents that can be injected for this module.
/// </summary>
public enum InjectingAgentType
{
    PresenterManager,
    SaveSettingsService,
    UpdateDeviceInformationService
}
