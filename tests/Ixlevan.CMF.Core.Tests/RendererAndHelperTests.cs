/*
 * Checks Android renderer details and shared helpers on the test device. The time picker renderer
 * aligns its text to the start and centres it vertically. ElevationHelper copies a Forms element's
 * Android elevation only from API 21 on. The scroll-event helper turns a ScrollView's or
 * ListView's scrolling into a sampled stream and gives null for any other view, including a
 * ScrollView subclass.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Android.OS;
using Android.Views;
using Android.Widget;
using Ixlevan.CMF.Core.Platforms.Android.Helpers;
using Ixlevan.CMF.Core.Shared.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;
using Xunit;
using FormsListView = Xamarin.Forms.ListView;
using FormsView = Xamarin.Forms.View;

namespace Ixlevan.CMF.Core.Tests
{
    public class RendererAndHelperTests
    {
        [Fact]
        public void TimePickerRendererAlignsItsText()
        {
            var view = AndroidDevice.Show(new TimePicker());

            Assert.IsType<CMFTimePickerRenderer>(view);
            // The first child of the renderer's view group is the EditText holding the time text.
            Assert.Equal(GravityFlags.Start | GravityFlags.CenterVertical, ((EditText)((ViewGroup)view).GetChildAt(0)).Gravity);
        }

        [Theory]
        [InlineData(BuildVersionCodes.R, 4f)]
        [InlineData(BuildVersionCodes.Kitkat, 0f)]
        public void ElevationIsCopiedFromApi21(BuildVersionCodes sdk, float expected)
        {
            // A fresh SDK check, as on a device of that API level.
            var cache = typeof(ElevationHelper).GetField("s_isLollipopOrNewer", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
            // The helper caches its API check in this static field. Clearing it makes the next
            // call read the SdkInt set below, and the finally block clears it again so later tests
            // also check afresh.
            cache.SetValue(null, null);
            Build.VERSION.SdkInt = sdk;
            try
            {
                var box = new BoxView();
                box.On<Xamarin.Forms.PlatformConfiguration.Android>().SetElevation(4f);
                var view = AndroidDevice.Show(box);

                ElevationHelper.SetElevation(view, box);
                // A plain BoxView with no elevation set must leave the view's elevation alone, so
                // on API R the 4 copied just before stays.
                ElevationHelper.SetElevation(view, new BoxView());

                // On KitKat (API 19) nothing is copied, so the view keeps elevation 0.
                Assert.Equal(expected, view.Elevation);
            }
            finally
            {
                Build.VERSION.SdkInt = BuildVersionCodes.R;
                cache.SetValue(null, null);
            }
        }

        public static TheoryData<FormsView, Action<FormsView, double>> ScrollableViews => new TheoryData<FormsView, Action<FormsView, double>>
        {
            { new ScrollView(), (v, y) => ((ScrollView)v).SetScrolledPosition(0, y) },
            { new FormsListView(), (v, y) => ((FormsListView)v).SendScrolled(new ScrolledEventArgs(0, y)) },
        };

        [Theory]
        [MemberData(nameof(ScrollableViews))]
        public void ScrollEventsAreSampled(FormsView view, Action<FormsView, double> scroll)
        {
            var received = new List<double>();
            using (view.ScrollEventFromScrollableView().Subscribe(e => received.Add(e.EventArgs.ScrollY)))
            {
                for (int y = 1; y <= 20; y++)
                {
                    scroll(view, y);
                }

                // Sampled values arrive late, so this waits up to five seconds for the final
                // position 20 to come through.
                Assert.True(SpinWait.SpinUntil(() => received.Count > 0 && received[received.Count - 1] == 20, 5000));
            }

            // Twenty scrolls must yield at least one event and fewer than twenty, showing that
            // sampling dropped some.
            Assert.InRange(received.Count, 1, 19);
        }

        [Fact]
        public void OtherViewsGiveNoScrollEvents()
        {
            _ = AndroidDevice.Activity;

            Assert.Null(new Label().ScrollEventFromScrollableView());
            // A ScrollView subclass also gets null, so the helper matches the exact view type and
            // not derived ones.
            Assert.Null(new DerivedScrollView().ScrollEventFromScrollableView());
        }

        private sealed class DerivedScrollView : ScrollView
        {
        }
    }
}
