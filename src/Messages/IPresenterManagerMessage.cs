/*
 * Requests to the presenter manager. They register a presenter for a component with its address
 * and port, find one by component id, find one by connection settings, or reset.
 */
using System;

namespace ConnectionSettings.Application.Messages
{
    public interface IPresenterManagerMessage
    {
    }
    
    public sealed class AddNewPresenter : IPresenterManagerMessage
    {
        public Guid ProjectComponentUId { get; }
        public string IpAddress { get; }
        public string Port { get; }

        public AddNewPresenter(Guid projectComponentUId, string ipAddress, string port)
        {
            ProjectComponentUId = projectComponentUId;
            IpAddress = ipAddress;
            Port = port;
        }
    }
    
    /// <summary>
    /// SaveSettingsService uses this to find the presenter of the component being saved.
    /// </summary>
    public sealed class GetPresenterByComponentUId : IPresenterManagerMessage
    {
        public Guid ProjectComponentUId { get; }

        public GetPresenterByComponentUId(Guid projectComponentUId)
        {
            ProjectComponentUId = projectComponentUId;
        }
    }
    
    /// <summary>
    /// UpdateDeviceInformationService uses this to route device events. All four values are copied
    /// straight from the event.
    /// </summary>
    public sealed class GetPresentersByConnectionSettings : IPresenterManagerMessage
    {
        public string Login { get; }
        public string Password { get; }
        public string IpAddress { get; }
        public string Port { get; }

        public GetPresentersByConnectionSettings(string login, string password, string ipAddress, string port)
        {
            Login = login;
            Password = password;
            IpAddress = ipAddress;
            Port = port;
        }
    }
    
    /// <summary>
    /// Reset implements both ISerializerMessage and IPresenterManagerMessage, so the same message
    /// type can go to either agent.
    /// </summary>
    public sealed class Reset : ISerializerMessage, IPresenterManagerMessage
    {
    }
}
