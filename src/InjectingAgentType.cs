/*
 * Names the presenter manager and the two services here as kinds of agent.
 */
namespace ConnectionSettings.Application
{
    /// <summary>
    /// Names the agents that can be injected for this module.
    /// </summary>
    public enum InjectingAgentType
    {
        PresenterManager, 
        SaveSettingsService,
        UpdateDeviceInformationService
    }
}
