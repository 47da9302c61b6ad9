namespace ConnectionSettings.Application.Messages;
 
/// <summary>
/// Pairs the entered text with whether it passed validation.
/// SaveSettingsService reads only Value and ignores IsValid.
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
