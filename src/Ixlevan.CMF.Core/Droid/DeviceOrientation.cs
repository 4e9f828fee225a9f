namespace Ixlevan.CMF.Core.Droid
{
    using System;
    using Android.App;

    /// <summary>
    /// The orientation of the activity handed in by DeviceOrientationLocator.Init, read from its
    /// configuration. ProcessOrientationChange raises OrientationChanged when it differs from the
    /// last one seen.
    /// </summary>
    public class DeviceOrientation : IDeviceOrientation
    {
        private Activity activity;
        private DeviceOrientations lastOrientation;

        public static DeviceOrientation Instance { get; } = new DeviceOrientation();

        public event EventHandler OrientationChanged;

        /// <summary>
        /// Setting the activity records its orientation, so only a later change raises
        /// OrientationChanged.
        /// </summary>
        public Activity Activity
        {
            get => this.activity;
            set
            {
                this.activity = value;
                this.lastOrientation = this.Orientation;
            }
        }

        /// <summary>
        /// Unknown while no activity is set or its configuration is neither portrait nor
        /// landscape.
        /// </summary>
        public DeviceOrientations Orientation
        {
            get
            {
                switch (this.Activity?.Resources?.Configuration?.Orientation)
                {
                    case Android.Content.Res.Orientation.Portrait:
                        return DeviceOrientations.Portrait;
                    case Android.Content.Res.Orientation.Landscape:
                        return DeviceOrientations.Landscape;
                    default:
                        return DeviceOrientations.Unknown;
                }
            }
        }

        public bool IsPortrait => this.Orientation == DeviceOrientations.Portrait;

        public bool IsLandscape => this.Orientation == DeviceOrientations.Landscape;

        /// <summary>
        /// Called when the activity's configuration changed; raises OrientationChanged only when
        /// the orientation is not the one last seen.
        /// </summary>
        public void ProcessOrientationChange()
        {
            var orientation = this.Orientation;
            if (orientation == this.lastOrientation)
            {
                return;
            }

            this.lastOrientation = orientation;
            this.OrientationChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
