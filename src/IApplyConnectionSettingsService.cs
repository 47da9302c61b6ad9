/*
 * A contract for applying a component's connection settings. One form works from the current
 * settings with a presenter manager supplied. The other takes an explicit address, port, login and
 * password, plus the presenter to update.
 */
using System;
using System.Threading.Tasks;
using AgentModel.Contract;
using ConnectionSettings.Application.Messages;

namespace ConnectionSettings.Application
{
    /// <summary>
    /// ApplyCurrentSettings takes the presenter manager to look up settings; Apply gets them already
    /// split, with IP address and port carrying validity flags.
    /// </summary>
    public interface IApplyConnectionSettingsService
    {
        Task ApplyCurrentSettings(Guid connectionSettingsComponentUId, IReplyAgent<IPresenterManagerMessage> presenterManager);
        Task Apply(Guid connectionSettingsComponentUId, SettingsData ip, SettingsData port, string login, string password, IAgent<IEditorPresenterMessage> sender);
    }
}
