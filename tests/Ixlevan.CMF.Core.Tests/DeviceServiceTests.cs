/*
 * Checks the Android device services against the window and system services of one shared
 * activity: brightness, status bar, keyboard, screen-on requests, document viewing, screen size
 * and orientation. Each test calls a service, then reads back window flags and attributes, or the
 * recorded intents and toasts. All tests use the same window, so tests that change it put it back
 * at the end.
 */
using System;
using System.IO;
using System.Linq;
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using AndroidX.Core.Content;
using Ixlevan.CMF.Core.Droid;
using Ixlevan.CMF.Core.Platforms.Android;
using Xamarin.Forms.Platform.Android;
using Xunit;
using FormsColor = Xamarin.Forms.Color;

namespace Ixlevan.CMF.Core.Tests
{
    public class DeviceServiceTests
    {
        /// <summary>
        /// Static, so every test reads and changes the same window.
        /// </summary>
        private static Window Window => AndroidDevice.Activity.Window;

        [Fact]
        public void BrightnessIsSetOnTheCurrentActivityAndReset()
        {
            var service = new BrightnessService();

            // Brightness 1 also sets KeepScreenOn, and setting 0.4 clears it again.
            service.SetBrightness(1);
            Assert.Equal(1f, Window.Attributes.ScreenBrightness);
            Assert.True(Window.Attributes.Flags.HasFlag(WindowManagerFlags.KeepScreenOn));

            service.SetBrightness(0.4f);
            Assert.False(Window.Attributes.Flags.HasFlag(WindowManagerFlags.KeepScreenOn));

            // Reset hands brightness back to the system with BrightnessOverrideNone.
            service.ResetBrightness();
            Assert.Equal(WindowManagerLayoutParams.BrightnessOverrideNone, Window.Attributes.ScreenBrightness);

            service.SetBrightness(0.7f);
            service.SetDefaultBrightness();
            service.SetBrightness(1);
            // SetDefaultBrightness runs once at 0.7 and again at 1. The test expects Reset to
            // return to 0.7, so the second call must leave the saved default unchanged.
            service.SetDefaultBrightness();
            service.ResetBrightness();
            Assert.Equal(0.7f, Window.Attributes.ScreenBrightness);
            // Hands brightness back to the system so the window ends in the override-none state.
            service.SetBrightness(WindowManagerLayoutParams.BrightnessOverrideNone);
        }

        [Theory]
        [InlineData(BuildVersionCodes.R, true, true, true)]
        [InlineData(BuildVersionCodes.Lollipop, true, true, false)]
        [InlineData(BuildVersionCodes.Lollipop, false, false, false)]
        [InlineData(BuildVersionCodes.Kitkat, true, false, false)]
        public void StatusBarColourAndTextFollowTheApiLevel(BuildVersionCodes sdk, bool changeIfDarkTextUnsupported, bool coloured, bool darkText)
        {
            // The SDK level is set for each case and reset to R in finally, so the tests after it
            // run at R.
            Build.VERSION.SdkInt = sdk;
            Window.SetStatusBarColor(default);
            // LowProfile is set first, and the asserts check that the text colour adds or removes
            // only LightStatusBar and keeps this flag.
            Window.DecorView.SystemUiVisibility = StatusBarVisibility.LowProfile;
            try
            {
                var service = new StatusBarService();
                service.SetStatusBarBackgroundColor(FormsColor.Red, changeIfDarkTextUnsupported);
                service.SetStatusBarTextColor(StatusBarTextColor.DarkText);

                // R colours the bar and takes dark text. Lollipop colours the bar only when
                // changeIfDarkTextUnsupported is true and never sets dark text. KitKat colours
                // nothing.
                Assert.Equal(coloured ? FormsColor.Red.ToAndroid() : default, Window.StatusBarColor);
                Assert.Equal(StatusBarVisibility.LowProfile | (darkText ? StatusBarVisibility.LightStatusBar : 0), Window.DecorView.SystemUiVisibility);
                service.SetStatusBarTextColor(StatusBarTextColor.LightText);
                Assert.Equal(StatusBarVisibility.LowProfile, Window.DecorView.SystemUiVisibility);
            }
            finally
            {
                Build.VERSION.SdkInt = BuildVersionCodes.R;
            }
        }

        [Fact]
        public void StatusBarIsHiddenAndShown()
        {
            new StatusBarService().ShowHideStatusBar(false);
            Assert.True(Window.Attributes.Flags.HasFlag(WindowManagerFlags.Fullscreen));

            new StatusBarService().ShowHideStatusBar(true);
            Assert.False(Window.Attributes.Flags.HasFlag(WindowManagerFlags.Fullscreen));
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void HidingTheKeyboardHidesItForTheFocusedView(bool clearFocus)
        {
            var keyboard = AndroidDevice.Service<InputMethodManager>(Context.InputMethodService);
            var entry = new EditText(AndroidDevice.Activity) { Focusable = true };
            entry.RequestFocus();
            keyboard.ShowSoftInput(entry, ShowFlags.None);

            // The keyboard is hidden in both cases; the focused EditText keeps its focus unless
            // clearFocus is true.
            new KeyboardService().HideKeyboard(clearFocus);

            Assert.False(keyboard.IsSoftInputShown);
            Assert.Equal(!clearFocus, entry.IsFocused);
        }

        [Fact]
        public void DisplayRequestKeepsTheScreenOnUntilReleased()
        {
            var request = new DisplayRequest();

            // Activating sets KeepScreenOn and releasing clears it, and the same request can be
            // activated again afterwards.
            request.ActivateDisplay();
            Assert.True(Window.Attributes.Flags.HasFlag(WindowManagerFlags.KeepScreenOn));
            Assert.True(Window.IsActive);

            request.ReleaseDisplay();
            Assert.False(Window.Attributes.Flags.HasFlag(WindowManagerFlags.KeepScreenOn));

            request.ActivateDisplay();
            Assert.True(Window.Attributes.Flags.HasFlag(WindowManagerFlags.KeepScreenOn));
            // Released at the end so the flag is clear for the tests that follow.
            request.ReleaseDisplay();
        }

        [Fact]
        public void DocumentViewerOpensTheFileInAnAppThatTakesItsTypeOrToasts()
        {
            var path = Path.GetTempFileName();
            // Registers the FileProvider authority, the package name plus .fileprovider, that the
            // viewer uses for its content URI.
            FileProvider.AddAuthority(AndroidDevice.Activity.ApplicationContext.PackageName + ".fileprovider");
            // Only a Word viewer is installed, so the Word document opens and the PDF finds no
            // app.
            AndroidDevice.Activity.PackageManager.InstallActivity(new IntentFilter(Intent.ActionView, "application/msword"));

            new DocumentViewer().OpenWordDocument(path);
            new DocumentViewer().OpenPdf(path);

            var intent = AndroidDevice.Activity.PackageManager.StartedIntents.Last();
            // The Word intent carries the msword type and two MIME types in ExtraMimeTypes. Its
            // data is a content URI through the provider that ends with the file path, and it
            // grants read permission to the receiving app.
            Assert.Equal(("application/msword", 2), (intent.Type, intent.GetStringArrayExtra(Intent.ExtraMimeTypes).Length));
            Assert.EndsWith(".fileprovider" + path, intent.Data.ToString());
            Assert.True(intent.Flags.HasFlag(ActivityFlags.GrantReadUriPermission));
            // No app takes PDFs, so OpenPdf shows this toast.
            Assert.Equal("No application available to view Adobe PDF documents", Toast.Shown.Last().Text);
            File.Delete(path);
        }

        [Fact]
        public void DeviceSizeIsTheDisplaysRealSize()
        {
            var size = new DeviceSize();

            // The display's real size is 1080 by 1920, in portrait.
            Assert.Equal((1080, 1920), (size.ScreenWidth, size.ScreenHeight));
        }

        [Fact]
        public void OrientationFollowsTheActivityConfiguration()
        {
            var configuration = AndroidDevice.Activity.Resources.Configuration;
            // Init ties the locator to the activity, and the service reads the orientation from
            // that activity's configuration.
            DeviceOrientationLocator.Init(AndroidDevice.Activity);
            var service = new DeviceOrientationLocator().Service;
            int changes = 0;
            EventHandler changed = (s, e) => changes++;
            service.OrientationChanged += changed;
            try
            {
                Assert.Equal(DeviceOrientations.Portrait, service.Orientation);
                configuration.Orientation = Orientation.Landscape;
                DeviceOrientationLocator.NotifyOrientationChanged();
                // Notified twice for one change, the event fires once, only when the orientation
                // actually differs.
                DeviceOrientationLocator.NotifyOrientationChanged();

                Assert.Equal(DeviceOrientations.Landscape, service.Orientation);
                Assert.Equal(1, changes);
            }
            finally
            {
                // Unsubscribes and puts the configuration back to portrait, the state the first
                // assert expects.
                service.OrientationChanged -= changed;
                configuration.Orientation = Orientation.Portrait;
            }
        }
    }
}
