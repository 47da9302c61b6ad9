using EditorModule.MessageSystem.CommandHeaders;
using EditorModule.Messages.Commands;
using EditorModule.Messages.CommandResults;

namespace ConnectionSettings.Application;

/// <summary>
/// ApplyCurrentSettings takes the presenter manager to look up settings; Apply gets them already
/// split, with IP address and port carrying validity flags.
/// </summary>
public interface IApplyConnectionSettingsService
{
    Task ApplyCurrentSettings(Guid connectionSettingsComponentUId, AgentModel.Contract.IReplyAgent<ConnectionSettings.Application.Messages.IPresenterManagerMessage> presenterManager);
    
    Task Apply(Guid connectionSettingsComponentUId, Messages.SettingsData ip, Messages.SettingsData port, string login,
        string password, AgentModel.Contract.IAgent<Messages.IEditorPresenterMessage> sender);
}
