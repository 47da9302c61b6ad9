/*
 * Names the presenter manager and the two services here as kinds of agent.
 */
namespace ConnectionSettings.Application
{
    public enum InjectingAgentType
    {
        PresenterManager, 
        SaveSettingsService,
        UpdateDeviceInformationService
    }
}
