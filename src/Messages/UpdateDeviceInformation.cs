/*
 * A presenter message that carries four device description strings. It is built only through
 * WithInfo, which takes real values, or AsEmpty, which fills a placeholder.
 */
namespace ConnectionSettings.Application.Messages
{
    /// <summary>
    /// The constructor is private; use WithInfo for real values or AsEmpty for placeholders.
    /// </summary>
    public sealed class UpdateDeviceInformation : IEditorPresenterMessage
    {
        public string DeviceName { get; }
        public string DeviceVersion { get; }
        public string DeviceModel { get; }
        public string DeviceModification { get; }
        /// <summary>
        /// The constructor is private, so WithInfo and AsEmpty are the only ways to create one.
        /// </summary>
        private UpdateDeviceInformation(string deviceName, string deviceVersion, string deviceModel, string deviceModification)
        {
            DeviceName = deviceName;
            DeviceVersion = deviceVersion;
            DeviceModel = deviceModel;
            DeviceModification = deviceModification;
        }
        
        public static UpdateDeviceInformation WithInfo(string deviceName, string deviceVersion, string deviceModel, string deviceModification) => 
            new (deviceName, deviceVersion, deviceModel, deviceModification);
        /// <summary>
        /// Puts the same Constants.UnsetDeviceInformation value into all four fields.
        /// </summary>
        public static UpdateDeviceInformation AsEmpty() =>
            new (Constants.UnsetDeviceInformation, Constants.UnsetDeviceInformation, Constants.UnsetDeviceInformation,Constants.UnsetDeviceInformation);
    }
}
