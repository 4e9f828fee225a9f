/*
 * Links the native views of an AccessibleBasePopupPage into a keyboard and remote-control focus
 * graph, using the popup's ViewOrderDetails list. SetFocusOrder does all the work. It runs when
 * the renderer receives its element, when the popup raises ReloadNativeView and when layout bounds
 * change. Each run resolves elements to native views through GetViewForAccessibility before it
 * writes ids and NextFocus*Id links. The event subscription made in OnElementChanged is undone for
 * the old popup there and for the current one in Dispose.
 */
using System.Collections.Generic;
using Android.Content;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.Core.View;
using Ixlevan.CMF.Accessibility.Controls;
using Ixlevan.CMF.Accessibility.Renderers;
using Ixlevan.CMF.Accessibility.Views;
using Rg.Plugins.Popup.Droid.Renderers;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using static Ixlevan.CMF.Accessibility.Controls.AccessibleBaseContentPage;
[assembly: ExportRenderer(typeof(AccessibleBasePopupPage), typeof(AccessibleBasePopupPageRenderer))]
namespace Ixlevan.CMF.Accessibility.Renderers
{
    /// <summary>
    /// The popup counterpart of the content page renderer, applying the same focus-order rules to
    /// AccessibleBasePopupPage.
    /// </summary>
    public class AccessibleBasePopupPageRenderer : PopupPageRenderer
    {
        /// <summary>
        /// Re-read on every access, so it follows Element when the renderer is given a new popup.
        /// </summary>
        private AccessibleBasePopupPage BasePopupPage
        {
            get => Element as AccessibleBasePopupPage;
        }
        public AccessibleBasePopupPageRenderer(Context context) : base(context)
        {
        }
        protected override void OnElementChanged(ElementChangedEventArgs<Page> e)
        {
            base.OnElementChanged(e);
            // The popup this renderer leaves no longer calls it back.
            if (e.OldElement is AccessibleBasePopupPage oldPage)
                oldPage.ReloadNativeView -= BasePopupPage_ReloadNativeView;
            // Children that have no renderer at this point are skipped now and linked on a later
            // layout or reload pass.
            SetFocusOrder();
            // ReloadNativeView lets shared code ask for the order to be applied again after it has
            // swapped views.
            BasePopupPage.ReloadNativeView += BasePopupPage_ReloadNativeView;
        }
        protected override void Dispose(bool disposing)
        {
            // Unsubscribing keeps the popup's event from holding a reference to a renderer that
            // has been disposed.
            if (disposing && BasePopupPage != null)
                BasePopupPage.ReloadNativeView -= BasePopupPage_ReloadNativeView;
            base.Dispose(disposing);
        }
        private void BasePopupPage_ReloadNativeView()
        {
            SetFocusOrder();
        }
        protected override void OnLayout(bool changed, int left, int top, int right, int bottom)
        {
            // A layout pass with unchanged bounds keeps the links already written on the native
            // views.
            if (changed)
            {
                SetFocusOrder();
            }
            base.OnLayout(changed, left, top, right, bottom);
        }
        /// <summary>
        /// Same rules as the content page: Up fills an unset Left, Down sets Forward and fills an
        /// unset Right, and entries whose main view has no renderer are skipped.
        /// </summary>
        private void SetFocusOrder()
        {
            // A null or empty list leaves every native view untouched, including links written by
            // an earlier pass.
            List<ViewOrderDetails> viewOrderList = BasePopupPage.ViewOrderDetails;
            if (viewOrderList != null && viewOrderList.Count > 0)
            {
                foreach (var viewDetails in viewOrderList)
                {
                    var mainView = GetViewForAccessibility(viewDetails.MainView.View);
                    if (mainView != null)
                    {
                        // The configured id is written onto the native view itself. If two entries
                        // name the same view with different ids, the later id remains.
                        mainView.Id = viewDetails.MainView.Id;
                        var leftView = GetViewForAccessibility(viewDetails.LeftFocusView?.View);
                        var rightView = GetViewForAccessibility(viewDetails.RightFocusView?.View);
                        var downView = GetViewForAccessibility(viewDetails.DownFocusView?.View);
                        var upView = GetViewForAccessibility(viewDetails.UpFocusView?.View);

                        // Left and Right are written before Up and Down, so the fallbacks below
                        // see -1 only when no explicit side link exists.
                        if (leftView != null)
                        {
                            leftView.Id = viewDetails.LeftFocusView.Id;
                            mainView.NextFocusLeftId = leftView.Id;
                        }
                        if (rightView != null)
                        {
                            rightView.Id = viewDetails.RightFocusView.Id;
                            mainView.NextFocusRightId = rightView.Id;
                        }
                        if (upView != null)
                        {
                            upView.Id = viewDetails.UpFocusView.Id;
                            mainView.NextFocusUpId = upView.Id;
                            // Links stay on the view between passes, so on a later pass a Left
                            // filled from Up is no longer -1 and keeps that earlier value.
                            if (mainView.NextFocusLeftId == -1)
                                mainView.NextFocusLeftId = upView.Id;
                        }
                        if (downView != null)
                        {
                            downView.Id = viewDetails.DownFocusView.Id;
                            mainView.NextFocusDownId = downView.Id;
                            // Forward is overwritten by Down whenever Down resolves. Example:
                            // Right=R and Down=D give Right R, with Down and Forward both D.
                            mainView.NextFocusForwardId = downView.Id;
                            if (mainView.NextFocusRightId == -1)
                                mainView.NextFocusRightId = downView.Id;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// A Layout returns its renderer view; any other element returns the first child of its
        /// renderer, or null when that child does not exist yet.
        /// </summary>
        private Android.Views.View GetViewForAccessibility(VisualElement visualElement)
        {
            if (visualElement == null)
                return null;

            // Null here means the element has not been rendered yet.
            IVisualElementRenderer renderer = Platform.GetRenderer(visualElement);

            if (visualElement is Layout)
            {
                if (renderer == null)
                    return null;
                else
                    return renderer.View;
            }
            else
            {
                // A renderer that is a ViewGroup wraps the control, so its first child is used. An
                // empty one gives null, not the wrapper.
                if (renderer is ViewGroup viewGroup)
                {
                    if (viewGroup.ChildCount > 0)
                    {
                        return viewGroup.GetChildAt(0);
                    }
                }
                else if (renderer != null)
                {
                    return renderer.View;
                }
                return null;
            }
        }
    }
}
