/*
 * Checks the keyboard focus order that the accessible pages build for views marked with
 * IsInKeyboardViewTree, along with the drawer's focus handling and the focus-state background.
 * Marked sets the attached flag and AndroidDevice shows a page. Links then reads a native view's
 * id and its five next-focus ids in a fixed order, and the asserts compare that array with the
 * expected one.
 */
using System;
using Android.Graphics.Drawables;
using Ixlevan.CMF.Accessibility.Controls;
using Ixlevan.CMF.Accessibility.Renderers;
using Ixlevan.CMF.Accessibility.Views;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xunit;
using AColor = Android.Graphics.Color;
using AView = Android.Views.View;

#pragma warning disable CS0618 // MasterDetailPage is what the part renders
namespace Ixlevan.CMF.Accessibility.Tests
{
    public class FocusOrderTests
    {
        [Theory]
        [InlineData("content")]
        [InlineData("popup")]
        [InlineData("master")]
        [InlineData("pushed")]
        [InlineData("modal")]
        public void MarkedViewsGetIdsAndWrappingUpDownLinksWhenThePageIsShown(string pageKind)
        {
            // The three views are marked in this order and get ids 1000, 1001 and 1002. The
            // unmarked view between them is skipped, and the Entry nested in a Frame still takes
            // the second place.
            View first = Marked(new AccessibleContentView()), second = Marked(new Entry()), third = Marked(new Label());
            var unmarked = new AccessibleContentView();
            var content = new StackLayout { Children = { first, unmarked, new Frame { Content = second }, third } };
            switch (pageKind)
            {
                case "content": AndroidDevice.Show(new AccessibleBaseContentPage { Content = content }); break;
                case "popup": AndroidDevice.Show(new AccessibleBasePopupPage { Content = content }); break;
                // The marked views sit on the pushed page, not on the first page shown, and the
                // push runs without animation.
                case "pushed": AndroidDevice.Show(new NavigationPage(new ContentPage())).PushAsync(new AccessibleBaseContentPage { Content = content }, false); break;
                case "modal": AndroidDevice.Show(new ContentPage()).Navigation.PushModalAsync(new AccessibleBaseContentPage { Content = content }, false); break;
                // The default is "master": the marked views sit in the drawer page of the
                // master-detail page.
                default: AndroidDevice.Show(new AccessibleMasterDetailPage { Master = new ContentPage { Title = "Menu", Content = content }, Detail = new ContentPage() }); break;
            }

            // Id, Up, Left, Down, Forward, Right
            Assert.Equal(new[] { 1000, -1, -1, 1001, 1001, 1001 }, Links(Platform.GetRenderer(first).View));
            // For the Entry and the Label, the ids land on the first child of the renderer's view.
            // Down, forward and right go to the next id and wrap from the last back to 1000. Up
            // and left point back and stay -1 on the first view.
            Assert.Equal(new[] { 1001, 1000, 1000, 1002, 1002, 1002 }, Links(Platform.GetRenderer(second).View.FirstChild()));
            Assert.Equal(new[] { 1002, 1001, 1001, 1000, 1000, 1000 }, Links(Platform.GetRenderer(third).View.FirstChild()));
            // -1 is Android's no-id value, so the unmarked view gets no id.
            Assert.Equal(-1, Platform.GetRenderer(unmarked).View.Id);
        }

        [Fact]
        public void SingleMarkedViewGetsAnIdAndNoLinks()
        {
            View only = Marked(new AccessibleContentView());
            AndroidDevice.Show(new AccessibleBaseContentPage { Content = new StackLayout { Children = { only } } });
            // With one marked view there is nothing to link to, and it does not point at itself,
            // so all five links stay -1.
            Assert.Equal(new[] { 1000, -1, -1, -1, -1, -1 }, Links(Platform.GetRenderer(only).View));
        }

        [Fact]
        public void OpeningTheDrawerMovesFocusToItAndCloseIconClosesIt()
        {
            var page = AndroidDevice.Show(new AccessibleMasterDetailPage
            {
                Master = new ContentPage { Title = "Menu", Content = Marked(new AccessibleContentView()) },
                Detail = new ContentPage { Content = new AccessibleContentView() },
            });
            var renderer = (AccessibleMasterDetailPageRenderer)Platform.GetRenderer(page);
            AView drawer = Platform.GetRenderer(page.Master).View;
            AView detail = Platform.GetRenderer(page.Detail).View.FirstChild();

            // Opening the drawer gives it id 999 and points the detail's forward cluster at it.
            // The detail can no longer take focus, so keyboard focus can only move into the
            // drawer.
            page.IsPresented = true;
            Assert.True(renderer.IsDrawerOpen(drawer));
            Assert.Equal(999, drawer.Id);
            Assert.Equal(999, detail.NextClusterForwardId);
            Assert.False(detail.Focusable || detail.FocusableInTouchMode);

            // Called with a null sender, it sets IsPresented back to false, and the drawer closes.
            page.OnCloseIconTapped(null, EventArgs.Empty);
            Assert.False(page.IsPresented);
            Assert.False(renderer.IsDrawerOpen(drawer));
        }

        [Fact]
        public void BackgroundColorDrawablesShowTheFocusedColourFirstThenTheNormalOne()
        {
            var view = new AView(null);
            // The first string becomes the focused colour and the second the normal one, both read
            // as #AARRGGBB. So #FF0000FF is opaque blue (0, 0, 255, 255) and #80FFFFFF is white at
            // alpha 128.
            AccessibleBaseContentPageRenderer.SetBackgroundColorDrawables(view, "#FF0000FF", "#80FFFFFF");
            var background = Assert.IsType<StateListDrawable>(view.Background);
            Assert.Equal(2, background.GetStateCount());
            Assert.Equal(new[] { Android.Resource.Attribute.StateFocused }, background.GetStateSet(0));
            Assert.Equal(new AColor(0, 0, 255, 255), ((ColorDrawable)background.GetStateDrawable(0)).Color);
            // The normal state has an empty state set, which matches any state. It must come after
            // the focused one, or the focused colour would never show.
            Assert.Empty(background.GetStateSet(1));
            Assert.Equal(new AColor(255, 255, 255, 128), ((ColorDrawable)background.GetStateDrawable(1)).Color);
        }

        private static View Marked(View view)
        {
            // Sets the attached flag that the accessible pages look for when they build the focus
            // chain; returning the view lets a call mark it inline.
            AccessibleBaseContentPage.SetIsInKeyboardViewTree(view, true);
            return view;
        }

        private static int[] Links(AView view) =>
            new[] { view.Id, view.NextFocusUpId, view.NextFocusLeftId, view.NextFocusDownId, view.NextFocusForwardId, view.NextFocusRightId };
    }
}
