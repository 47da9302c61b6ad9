namespace ConnectionSettings.Application.Messages;
 
/// <summary>
/// Pairs the entered text with whether it passed validation.
/// </summary>
public sealed class SettingsData
{
    public string Value { get; }

    public bool IsValid { get; }

    public SettingsData(string value, bool isValid)
    {
        Value = value;
        IsValid = isValid;
    }
}
