// Stand-in for the host's FunctionalProgramming library: only the members that the plug-in calls.
namespace FunctionalProgramming;

public readonly struct Unit;

public readonly struct OptionNone;

public static class Prelude
{
    public static OptionNone None => default;

    public static Option<Unit> Some() => Some(default(Unit));

    public static Option<T> Some<T>(T value) => new(value);

    /// <summary>
    /// Whatever the function throws, at once or later, faults the returned task.
    /// </summary>
    public static async Task<Unit> TryCatch(Func<Task> function)
    {
        await function();
        return default;
    }
}

public readonly struct Option<T>
{
    private readonly T _value;
    private readonly bool _isSome;

    internal Option(T value)
    {
        _value = value;
        _isSome = value is not null;
    }

    public static implicit operator Option<T>(T value) => new(value);

    public static implicit operator Option<T>(OptionNone _) => default;

    public TResult Match<TResult>(Func<T, TResult> some, Func<TResult> none) => _isSome ? some(_value) : none();

    public Option<T> Where(Func<T, bool> predicate) => _isSome && predicate(_value) ? this : default;

    public Option<TResult> Bind<TResult>(Func<T, Option<TResult>> bind) => _isSome ? bind(_value) : default;

    public async Task<Option<T>> Tap(Func<T, Task> action)
    {
        if (_isSome)
            await action(_value);
        return this;
    }

    public Option<T> IfNone(Action action)
    {
        if (!_isSome)
            action();
        return this;
    }

    public Option<T> ThrowIfNone<TException>() where TException : Exception, new() =>
        _isSome ? this : throw new TException();

    public T Unwrap() => _isSome ? _value : throw new InvalidOperationException("The option holds no value.");
}

public static class OptionExtensions
{
    public static Option<T> AsOption<T>(this T? value) where T : class => new(value!);

    public static async Task<Option<T>> AsOption<T>(this Task<T> task) where T : class => (await task).AsOption();

    public static async Task Match<T>(this Task<Option<T>> option, Func<T, Task> some, Func<Task> none) =>
        await (await option).Match(some, none);
}

/// <summary>
/// Each step runs only when the task before it succeeded; a fault passes on to the end of the chain.
/// </summary>
public static class TaskEx
{
    public static async Task Then(this Task task, Func<Task> next)
    {
        await task;
        await next();
    }

    public static async Task Then(this Task task, Func<ValueTask> next)
    {
        await task;
        await next();
    }

    public static async Task<TResult> Then<T, TResult>(this Task<T> task, Func<T, TResult> map) => map(await task);

    public static async Task<TResult> Then<T, TResult>(this Task<T> task, Func<T, Task<TResult>> bind) => await bind(await task);

    public static async Task Then<T>(this Task<T> task, Func<T, Task> next) => await next(await task);

    public static async Task<T> Tap<T>(this Task<T> task, Func<T, Task> action)
    {
        var value = await task;
        await action(value);
        return value;
    }

    public static async Task OnFailure(this Task task, Func<Exception, Task> handler)
    {
        try
        {
            await task;
        }
        catch (Exception ex)
        {
            await handler(ex);
        }
    }

    public static Task Ignore<T>(this Task<T> task) => task;
}
