/*
 * Describes an audio or video device by its identifier, display name, enabled and default flags,
 * kind, and an untyped UWPDeviceInformation object.
 */
namespace Ixlevan.CMF.Core.Shared.AudioVideo
{
    public enum DeviceType
    {
        Speaker = 0,
        Microphone = 1,
        Camera = 2
    }

    public class DeviceInfo
    {
        public string DeviceId { get; set; }

        public string DeviceName { get; set; }

        public bool IsEnabled { get; set; }

        public bool IsDefault { get; set; }

        public object UWPDeviceInformation { get; set; }

        public DeviceType DeviceType { get; set; }
    }
}
