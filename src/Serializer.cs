/*
 * Maps each component id to a file and reads or writes that component's four settings there as
 * JSON. Initialize and DeserializeFromFile record the file name, Serialize writes to the recorded
 * file, and each of the three replies to the message's sender with a result. Deserialize answers
 * directly, giving None for an unknown id. Several ids can share one file, and Reset forgets the
 * names without touching the files.
 */
using System.Text.Json;
using AgentModel;
using AgentModel.Contract;
using ConnectionSettings.Application.Messages;
using FunctionalProgramming;

namespace ConnectionSettings.Application;

/// <summary>
/// Remembers each component's file and keeps its login, password, address and port there as JSON.
/// </summary>
internal sealed class Serializer : BaseAgent, IReplyAgent<ISerializerMessage>
{
    private readonly Dictionary<Guid, string> _fileNames = [];

    public Serializer(IAgent<Exception> errorHandler, IAgent<LogMessage> logAgent) : base(errorHandler, logAgent)
    {
        RegisterHandler<Initialize>(Handle);
        RegisterHandler<Serialize>(Handle);
        RegisterHandler<DeserializeFromFile>(Handle);
        RegisterHandler<Deserialize, Option<DeserializeResult>>(Handle);
        RegisterHandler<Reset>(Handle);
    }

    public Task Send(ISerializerMessage message) => base.Send(message);

    public Task<TResult> Ask<TResult>(ISerializerMessage message) => Ask<TResult>((object)message);

    private Task Handle(Initialize c)
    {
        _fileNames[c.ComponentUId] = c.FileName;
        // Writing empty settings here replaces whatever the file held before.
        Write(c.FileName, new DeserializeResult(string.Empty, string.Empty, string.Empty, string.Empty));
        // With no sender, no reply goes out and the returned task is already complete.
        return c.Sender?.Send(new InitializeResult(c.Header, c.ComponentUId, c.FileName)) ?? Task.CompletedTask;
    }

    private Task Handle(Serialize c)
    {
        // An id that was never initialized or opened, or that Reset dropped, throws
        // KeyNotFoundException at this lookup.
        Write(_fileNames[c.ComponentUId], new DeserializeResult(c.Login, c.Password, c.IpAddress, c.Port));
        return c.Sender?.Send(new SerializeResult(c.Header, c.ComponentUId)) ?? Task.CompletedTask;
    }

    private Task Handle(DeserializeFromFile c)
    {
        // The name is recorded before the read, so it stays recorded even when the read fails.
        _fileNames[c.ConnectionSettingsComponentUId] = c.FileName;
        DeserializeFromFileResult result;
        try
        {
            var settings = Read(c.FileName);
            result = DeserializeFromFileResult.AsSuccess(c.Header, settings.Login, settings.Password, settings.IpAddress,
                settings.Port, c.ConnectionSettingsComponentUId);
        }
        catch (Exception ex)
        {
            // Any read failure, such as a missing file or bad JSON, becomes a failure result
            // instead of a thrown exception.
            result = DeserializeFromFileResult.AsFailure(c.Header, ex, c.ConnectionSettingsComponentUId);
        }

        return c.Sender.Send(result);
    }

    private Option<DeserializeResult> Handle(Deserialize c) =>
        _fileNames.TryGetValue(c.ConnectionSettingsComponentUId, out var fileName) ? Read(fileName) : Prelude.None;

    private Task Handle(Reset c)
    {
        _fileNames.Clear();
        return Task.CompletedTask;
    }

    private static void Write(string fileName, DeserializeResult settings) =>
        File.WriteAllText(fileName, JsonSerializer.Serialize(settings));

    /// <summary>
    /// A file holding the JSON literal null deserializes to null, which is turned into an
    /// InvalidDataException.
    /// </summary>
    private static DeserializeResult Read(string fileName) =>
        JsonSerializer.Deserialize<DeserializeResult>(File.ReadAllText(fileName))
        ?? throw new InvalidDataException($"{fileName} holds no connection settings.");
}
