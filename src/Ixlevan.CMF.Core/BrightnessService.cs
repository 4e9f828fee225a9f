/*
 * Sets the current activity window's brightness, keeps the first value it found so ResetBrightness
 * can restore it, and keeps the screen on only at full brightness 1.
 */
using Android.Views;
using Xamarin.Essentials;

namespace Ixlevan.CMF.Core
{
	public class BrightnessService : IBrightnessServiceViewModel
    {
		float? defaultBrightness;


		public void SetBrightness(float brightness)
		{
			var window = Platform.CurrentActivity.Window;
			var lp = new WindowManagerLayoutParams();
			lp.CopyFrom(window?.Attributes);

			if (!defaultBrightness.HasValue)
				defaultBrightness = lp.ScreenBrightness;

			lp.ScreenBrightness = brightness;
			if(window!=null)
			    window.Attributes = lp;

			// Exact comparison: only 1 keeps the screen on, and any other value clears the flag.
			if (brightness == 1)
			{
				window?.SetFlags(WindowManagerFlags.KeepScreenOn, WindowManagerFlags.KeepScreenOn);

			}
			else
			{
                window?.ClearFlags(WindowManagerFlags.KeepScreenOn);
			}
		}

		public void ResetBrightness()
		{
			if (defaultBrightness.HasValue)
				SetBrightness(defaultBrightness.Value);
		}

        public void SetDefaultBrightness()
        {
            var window = Platform.CurrentActivity.Window;
            var lp = new WindowManagerLayoutParams();
            lp.CopyFrom(window?.Attributes);

            // A value of 1 isn't recorded, so a full brightness already applied doesn't become the
            // value to restore.
            if (lp.ScreenBrightness != 1)
            {
                defaultBrightness = lp.ScreenBrightness;
            }
        }
    }
}
