// Stand-in for the host's AgentModel library: only the members that the plug-in calls, plus a
// recording agent that plays the host's error and log agents in the example and the tests.
namespace AgentModel.Contract
{
    public interface IAgent
    {
        Task Send(object message);
    }

    public interface IAgent<in T>
    {
        Task Send(T message);
    }

    public interface IReplyAgent<in T> : IAgent<T>
    {
        Task<TResult> Ask<TResult>(T message);
    }
}

namespace AgentModel.Messages
{
    public abstract class Message<THeader>
    {
        public THeader Header { get; }

        protected Message(THeader header) => Header = header;
    }
}

namespace AgentModel
{
    using AgentModel.Contract;

    public sealed class LogMessage;

    /// <summary>
    /// Runs each message through the handler registered for its type. A handler's exception on Send
    /// goes to the error agent; on Ask it faults the returned task.
    /// </summary>
    public abstract class BaseAgent : IAgent
    {
        private readonly Dictionary<Type, Func<object, Task<object?>>> _handlers = [];
        private readonly IAgent<Exception> _errorHandler;

        protected BaseAgent(IAgent<Exception> errorHandler, IAgent<LogMessage> logAgent) => _errorHandler = errorHandler;

        protected IAgent Self => this;

        protected void RegisterHandler<T>(Func<T, Task> handler) =>
            _handlers[typeof(T)] = async message =>
            {
                await handler((T)message);
                return null;
            };

        protected void RegisterHandler<T, TResult>(Func<T, TResult> handler) =>
            _handlers[typeof(T)] = message => Task.FromResult<object?>(handler((T)message));

        public async Task Send(object message)
        {
            try
            {
                await Dispatch(message);
            }
            catch (Exception ex)
            {
                await _errorHandler.Send(ex);
            }
        }

        protected async Task<TResult> Ask<TResult>(object message) => (TResult)(await Dispatch(message))!;

        private Task<object?> Dispatch(object message) =>
            _handlers.TryGetValue(message.GetType(), out var handler)
                ? handler(message)
                : throw new InvalidOperationException($"{GetType().Name} has no handler for {message.GetType().Name}.");
    }

    public sealed class RecordingAgent<T> : IAgent<T>
    {
        public List<T> Received { get; } = [];

        public Task Send(T message)
        {
            Received.Add(message);
            return Task.CompletedTask;
        }
    }
}
