namespace ConnectionSettings.Application.Messages;

/// <summary>
/// Identifies the component only; the settings are returned as a DeserializeResult.
/// Carries only a component id, with no return header and no sender.
/// </summary>
public sealed class Deserialize : ISerializerMessage
{
    public Guid ConnectionSettingsComponentUId { get; }
	
    public Deserialize(Guid connectionSettingsComponentUId)
    {
        ConnectionSettingsComponentUId = connectionSettingsComponentUId;
    }
}
