/*
 * Holds the shared plugin name used in event sender URNs and a dash placeholder.
 */
namespace ConnectionSettings.Application
{
    public sealed class Constants
    {
        /// <summary>
        /// Used as the namespace-specific part of the sender URN on applied and not-applied events.
        /// </summary>
        public static string PluginName => "device_connection_settings_editor.plugin";

        public static string UnsetDeviceInformation => "-";
    }
}
