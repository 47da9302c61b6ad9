// Stand-in for the host editor's EditorModule library: only the members that the plug-in calls,
// plus a recording return channel and event handler that play the host's side in the example and
// the tests.
namespace EditorModule.MessageSystem
{
    public class SuccessfulResult
    {
        public static SuccessfulResult Instance { get; } = new();
    }

    public sealed class SystemErrorResult(Exception exception)
    {
        public Exception Exception { get; } = exception;
    }

    public interface IErrorMessageChannel
    {
        ValueTask Send(SystemErrorResult error);
    }

    public interface IMessageChannel<in T> : IErrorMessageChannel
    {
        ValueTask Send(T result);
    }

    public interface IEventHandler
    {
        Task Send(object @event);
    }

    public sealed class RecordingChannel<T> : IMessageChannel<T>
    {
        public List<object> Received { get; } = [];

        public ValueTask Send(T result) => Record(result!);

        public ValueTask Send(SystemErrorResult error) => Record(error);

        private ValueTask Record(object message)
        {
            Received.Add(message);
            return ValueTask.CompletedTask;
        }
    }

    public sealed class RecordingEventHandler : IEventHandler
    {
        public List<object> Received { get; } = [];

        public Task Send(object @event)
        {
            Received.Add(@event);
            return Task.CompletedTask;
        }
    }
}

namespace EditorModule.MessageSystem.CommandHeaders
{
    public sealed class ReturnAddressHeader<T>(IMessageChannel<T> returnChannel)
    {
        public IMessageChannel<T> ReturnChannel { get; } = returnChannel;
    }
}

namespace EditorModule.Messages
{
    public sealed class ProjectComponent
    {
        public Guid UniqueId { get; init; }
    }
}

namespace EditorModule.Messages.CommandResults
{
    using EditorModule.MessageSystem;

    public sealed class CreateComponentByFileNamesResult : SuccessfulResult
    {
        public ProjectComponent? Component { get; init; }
    }

    public sealed class OpenComponentFromFileResult : SuccessfulResult
    {
        public ProjectComponent? Component { get; init; }
    }

    public sealed class RollbackComponentChangesResult : SuccessfulResult
    {
        public ProjectComponent? Component { get; init; }
    }
}

namespace EditorModule.Messages.Events
{
    using UniformResourceName;

    public sealed class ConnectionSettingsAppliedEvent
    {
        public Urn? SenderPluginUrn { get; init; }
        public Guid ConnectionSettingsComponentUId { get; init; }
        public string IpAddress { get; init; } = "";
        public string Port { get; init; } = "";
        public string Login { get; init; } = "";
        public string Password { get; init; } = "";
    }

    public sealed class ConnectionSettingsNotAppliedEvent
    {
        public Urn? SenderPluginUrn { get; init; }
        public Guid ConnectionSettingsComponentUId { get; init; }
    }

    public abstract class DeviceEvent
    {
        public string Login { get; init; } = "";
        public string Password { get; init; } = "";
        public string IpAddress { get; init; } = "";
        public string Port { get; init; } = "";
    }

    public sealed class DeviceConnectedEvent : DeviceEvent
    {
        public string DeviceName { get; init; } = "";
        public string DeviceVersion { get; init; } = "";
        public string DeviceModel { get; init; } = "";
        public string DeviceModification { get; init; } = "";
        public bool IsAutorunMode { get; init; }
        public bool? IsApplicationRunning { get; init; }
    }

    public sealed class DeviceConnectionLostEvent : DeviceEvent
    {
        public string ErrorTitle { get; init; } = "";
        public string ErrorMessage { get; init; } = "";
    }

    public sealed class StartPollingFailedEvent : DeviceEvent
    {
        public string ErrorTitle { get; init; } = "";
        public string ErrorMessage { get; init; } = "";
    }

    public sealed class DeviceDisconnectedEvent : DeviceEvent;
}
