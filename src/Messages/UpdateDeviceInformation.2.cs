namespace ConnectionSettings.Application.Messages;

/// <summary>
/// The constructor is private; use WithInfo for real values or AsEmpty for placeholders.
/// </summary>
public sealed class UpdateDeviceInformation : IEditorPresenterMessage
{
    public string DeviceName { get; }

    public string DeviceVersion { get; }

    public string DeviceModel { get; }
    
    public string DeviceModification { get; }

    private UpdateDeviceInformation(string deviceName, string deviceVersion, string deviceModel, string deviceModification)
    {
        DeviceName = deviceName;
        DeviceVersion = deviceVersion;
        DeviceModel = deviceModel;
        DeviceModification = deviceModification;
    }

    public static UpdateDeviceInformation WithInfo(string deviceName, string deviceVersion, string deviceModel, string deviceModification) =>
        new(deviceName, deviceVersion, deviceModel, deviceModification);
	
    /// <summary>
    /// Fills all four fields with the same unset placeholder.
    /// </summary>
    public static UpdateDeviceInformation AsEmpty() =>
        new(Constants.UnsetDeviceInformation, Constants.UnsetDeviceInformation, Constants.UnsetDeviceInformation, Constants.UnsetDeviceInformation);
}
