/*
 * Checks the accessibility library on rendered Android views. Each element is shown through
 * AndroidDevice.ShowInPage, and the assertions read what the library's effects and services leave
 * on the native view or send to the accessibility manager. Traits are read back by filling an
 * AccessibilityNodeInfoCompat through ViewCompat. The announcement test changes the shared
 * AccessibilityManager, then detaches its handler and disables the manager in a finally block, so
 * other tests find it disabled.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;
using Android.Graphics.Drawables;
using Android.Views.Accessibility;
using AndroidX.Core.View;
using AndroidX.Core.View.Accessibility;
using Ixlevan.CMF.Accessibility.Controls;
using Ixlevan.CMF.Accessibility.Enums;
using Ixlevan.CMF.Accessibility.Interfaces;
using Prism.Navigation;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xunit;
using AColor = Android.Graphics.Color;
using AView = Android.Views.View;

namespace Ixlevan.CMF.Accessibility.Tests
{
    public class AccessibilityTests
    {
        /// <summary>
        /// Each row gives a trait and the node info it must yield: heading flag, clickability,
        /// class name and role description. Link is the only row with a role description, and Image
        /// expects neither heading nor click and the plain ViewGroup class name.
        /// </summary>
        [Theory]
        [InlineData(AccessibilityTrait.Header, true, false, "android.view.ViewGroup", null)]
        [InlineData(AccessibilityTrait.Button, false, true, "android.widget.Button", null)]
        [InlineData(AccessibilityTrait.Link, false, true, "android.view.ViewGroup", "Link")]
        [InlineData(AccessibilityTrait.Image, false, false, "android.view.ViewGroup", null)]
        public void TraitSetOnARenderedElementSetsItsNodeInfo(AccessibilityTrait trait, bool heading, bool clickable, string className, string role)
        {
            var view = new ContentView();
            AView nativeView = AndroidDevice.ShowInPage(view);
            // The trait is set after the view is shown, so these rows check that a change on a
            // rendered element still reaches its native view; the Entry test below sets it before.
            Effects.Accessibility.SetAccessibilityTraits(view, trait);

            var info = AccessibilityNodeInfoCompat.Obtain();
            ViewCompat.OnInitializeAccessibilityNodeInfo(nativeView, info);
            Assert.Equal((heading, clickable, className, role), (info.Heading, info.Clickable, info.ClassName, info.RoleDescription));
        }

        [Fact]
        public void TraitOfAnElementWithANativeControlGoesOnTheControl()
        {
            var entry = new Entry();
            Effects.Accessibility.SetAccessibilityTraits(entry, AccessibilityTrait.Button);
            // FirstChild is the Entry renderer's EditText, since ViewRenderer adds its native
            // control as a child view; the class name is read from there, not from the renderer's
            // view group.
            AView control = AndroidDevice.ShowInPage(entry).FirstChild();

            var info = AccessibilityNodeInfoCompat.Obtain();
            ViewCompat.OnInitializeAccessibilityNodeInfo(control, info);
            Assert.Equal("android.widget.Button", info.ClassName);
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void AnnouncementIsSentOnlyWhenAccessibilityIsOn(bool enabled)
        {
            var manager = AndroidDevice.AccessibilityManager;
            var sent = new List<AccessibilityEvent>();
            EventHandler<AccessibilityEvent> received = (sender, e) => sent.Add(e);
            manager.IsEnabled = enabled;
            manager.EventSent += received;
            try
            {
                DependencyService.Get<IAccessibilityService>().AnnounceAccessibilityMessage("Saved");
            }
            finally
            {
                manager.EventSent -= received;
                manager.IsEnabled = false;
            }

            // With accessibility off, no event may reach the manager; with it on, exactly one
            // announcement event carrying the single text "Saved".
            Assert.Equal(enabled ? 1 : 0, sent.Count);
            if (enabled)
            {
                Assert.Equal(EventTypes.Announcement, sent[0].EventType);
                Assert.Equal("Saved", Assert.Single(sent[0].Text).ToString());
            }
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void BorderedEntryGetsRoundedBorderWhenEnabledAndPaddingEitherWay(bool curved)
        {
            var entry = new CMFBorderedEntry { IsCurvedCornersEnabled = curved, BorderWidth = 2, BorderColor = Color.Red, CornerRadius = 5, BackgroundColor = Color.Blue };
            AView control = AndroidDevice.ShowInPage(entry).FirstChild();

            // Padding of 36 on each side is expected whether or not corners are curved; only the
            // background depends on IsCurvedCornersEnabled.
            Assert.Equal((36, 36), (control.PaddingLeft, control.PaddingRight));
            if (!curved)
            {
                Assert.Null(control.Background);
                return;
            }

            var border = Assert.IsType<GradientDrawable>(control.Background);
            Assert.Equal(ShapeType.Rectangle, border.Shape);
            // AColor takes red, green, blue and alpha, so Forms' Blue is expected as opaque
            // 0,0,255 and Red as 255,0,0.
            Assert.Equal(new AColor(0, 0, 255, 255), border.Color);
            Assert.Equal((2, new AColor(255, 0, 0, 255)), (border.StrokeWidth, border.StrokeColor));
            // The CornerRadius of 5 is expected as 15 on the drawable, three times the Forms
            // value, while BorderWidth 2 stays a stroke of 2.
            Assert.Equal(15f, border.CornerRadius);
        }

        [Fact]
        public void ViewModelBaseRaisesChangesAndKeepsTheNavigationService()
        {
            var navigationService = new NavigationService();
            var viewModel = new ViewModelBase(navigationService);
            var changed = new List<string>();
            viewModel.PropertyChanged += (sender, e) => changed.Add(e.PropertyName);

            viewModel.Title = "Home";
            // Setting the same Title again must raise no second change, so the expected list holds
            // Title once, then CanNavigate.
            viewModel.Title = "Home";
            viewModel.CanNavigate = false;
            Assert.Equal(new[] { nameof(ViewModelBase.Title), nameof(ViewModelBase.CanNavigate) }, changed);
            Assert.Same(navigationService, viewModel.NavigationService);
        }

        /// <summary>
        /// Exists only to be handed to ViewModelBase; every navigation call throws, so the test
        /// fails if the view model navigates.
        /// </summary>
        private sealed class NavigationService : INavigationService
        {
            public Task<INavigationResult> NavigateAsync(string name, INavigationParameters parameters = null, bool? useModalNavigation = null, bool animated = true) => throw new NotSupportedException();

            public Task<INavigationResult> NavigateAsync(Uri uri, INavigationParameters parameters = null, bool? useModalNavigation = null, bool animated = true) => throw new NotSupportedException();

            public Task<INavigationResult> GoBackAsync(INavigationParameters parameters = null, bool? useModalNavigation = null, bool animated = true) => throw new NotSupportedException();

            public Task<INavigationResult> GoBackToRootAsync(INavigationParameters parameters = null) => throw new NotSupportedException();
        }
    }
}
