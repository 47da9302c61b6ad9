/*
 * Keeps at most one presenter per component id in a dictionary, and answers lookups by id or by
 * exact settings. Adding for an id that is already present replaces its presenter and drops that
 * presenter's state. A settings lookup wraps all matching presenters in one group agent, whose
 * Send passes the message to each of them and waits for all. When nothing matches, the lookup
 * gives null. Reset drops every presenter.
 */
using AgentModel;
using AgentModel.Contract;
using ConnectionSettings.Application.Messages;

namespace ConnectionSettings.Application;

/// <summary>
/// Keeps one editor presenter per component and finds them by component id or by their settings.
/// </summary>
public sealed class PresenterManager : BaseAgent, IReplyAgent<IPresenterManagerMessage>
{
    private readonly Dictionary<Guid, EditorPresenter> _presenters = [];
    /// <summary>
    /// Kept so each new presenter gets the same error and log agents as the manager.
    /// </summary>
    private readonly IAgent<Exception> _errorHandler;
    private readonly IAgent<LogMessage> _logAgent;

    public PresenterManager(IAgent<Exception> errorHandler, IAgent<LogMessage> logAgent) : base(errorHandler, logAgent)
    {
        _errorHandler = errorHandler;
        _logAgent = logAgent;

        RegisterHandler<AddNewPresenter>(Handle);
        RegisterHandler<GetPresenterByComponentUId, EditorPresenter?>(Handle);
        RegisterHandler<GetPresentersByConnectionSettings, IAgent<IEditorPresenterMessage>?>(Handle);
        RegisterHandler<Reset>(Handle);
    }

    public Task Send(IPresenterManagerMessage message) => base.Send(message);

    public Task<TResult> Ask<TResult>(IPresenterManagerMessage message) => Ask<TResult>((object)message);

    private Task Handle(AddNewPresenter c)
    {
        _presenters[c.ProjectComponentUId] =
            new EditorPresenter(_errorHandler, _logAgent, c.Login, c.Password, c.IpAddress, c.Port);
        return Task.CompletedTask;
    }

    /// <summary>
    /// Gives null when the id is unknown, as it is after Reset.
    /// </summary>
    private EditorPresenter? Handle(GetPresenterByComponentUId c) => _presenters.GetValueOrDefault(c.ProjectComponentUId);

    /// <summary>
    /// One agent stands for every presenter with equal settings, so an event reaches each of them.
    /// </summary>
    private IAgent<IEditorPresenterMessage>? Handle(GetPresentersByConnectionSettings c) =>
        _presenters.Values
            .Where(p => p.Login == c.Login && p.Password == c.Password && p.IpAddress == c.IpAddress && p.Port == c.Port)
            .ToList() is { Count: > 0 } presenters
            ? new PresenterGroup(presenters)
            : null;

    private Task Handle(Reset c)
    {
        _presenters.Clear();
        return Task.CompletedTask;
    }

    private sealed class PresenterGroup(IReadOnlyList<EditorPresenter> presenters) : IAgent<IEditorPresenterMessage>
    {
        /// <summary>
        /// A group is only created with at least one presenter, and its task finishes once every
        /// presenter's Send has finished.
        /// </summary>
        public Task Send(IEditorPresenterMessage message) => Task.WhenAll(presenters.Select(p => p.Send(message)));
    }
}
