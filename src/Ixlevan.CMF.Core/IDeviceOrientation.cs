/*
 * Contract reporting the current screen orientation, with portrait and landscape flags and a
 * change event.
 */
using System;

namespace Ixlevan.CMF.Core
{
    public interface IDeviceOrientation
    {
        event EventHandler OrientationChanged;
        DeviceOrientations Orientation { get; }
        bool IsPortrait { get; }
        bool IsLandscape { get; }

    }
}
