/*
 * Adds keyboard and remote focus handling to the master-detail renderer. When the drawer opens,
 * the detail view is made unfocusable and linked to the drawer, by a cluster link on API 26 and
 * later or a forward link before that. SetFocusOrder writes ids and NextFocus*Id links from the
 * page's ViewOrderDetails. It runs on element change, on ReloadNativeView and on layout bounds
 * changes, and the reload path first makes the detail view unfocusable again.
 * GetViewForAccessibility resolves every element to its native view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.Core.View;
using Ixlevan.CMF.Accessibility.Controls;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using static Ixlevan.CMF.Accessibility.Controls.AccessibleBaseContentPage;

[assembly: ExportRenderer(typeof(AccessibleMasterDetailPage), typeof(Ixlevan.CMF.Accessibility.Renderers.AccessibleMasterDetailPageRenderer))]
namespace Ixlevan.CMF.Accessibility.Renderers
{
    /// <summary>
    /// Moves focus into the drawer while it is open by making the detail page unfocusable and
    /// pointing its next focus at the drawer.
    /// </summary>
    public class AccessibleMasterDetailPageRenderer : MasterDetailRenderer
    {
        /// <summary>
        /// Re-read on every access, so after a reload it points at the current page and its Detail.
        /// </summary>
        private AccessibleMasterDetailPage AccessibleMasterDetailPage
        {
            get => Element as AccessibleMasterDetailPage;
        }
        public AccessibleMasterDetailPageRenderer(Context context) : base(context)
        {
        }

        public override void OpenDrawer(Android.Views.View drawerView)
        {
            base.OpenDrawer(drawerView);
            // A fixed id gives the detail view a stable target for its next-focus link.
            drawerView.Id = 999;
            // If Detail has no native view yet, the drawer keeps its new id but no link or
            // focusability change is made.
            var mainView = GetViewForAccessibility(AccessibleMasterDetailPage.Detail);
            if (mainView == null)
                return;
            // Keyboard navigation clusters exist from API 26 on. Older versions use the forward
            // focus link instead.
            if (Build.VERSION.SdkInt >= BuildVersionCodes.O)
            {
                // Only the cluster link is set on this path, so NextFocusForwardId keeps whatever
                // value it already had.
                mainView.NextClusterForwardId = drawerView.Id;
#pragma warning disable CS0618 // Type or member is obsolete
                mainView.SetFocusable(ViewFocusability.NotFocusable);
#pragma warning restore CS0618 // Type or member is obsolete
            }
            else
            {
                mainView.NextFocusForwardId = drawerView.Id;
                // Both flags are cleared so that the detail view takes focus neither from keys nor
                // from touch.
                mainView.Focusable = false;
                mainView.FocusableInTouchMode = false;
            }
        }

        /// <summary>
        /// Focus order is applied when the element attaches, and again on reload and layout
        /// changes.
        /// </summary>
        protected override void OnElementChanged(VisualElement oldElement, VisualElement newElement)
        {
            base.OnElementChanged(oldElement, newElement);
            // The page this renderer leaves no longer calls it back.
            if (oldElement is AccessibleMasterDetailPage oldPage)
                oldPage.ReloadNativeView -= AccessibleMasterDetailPage_ReloadNativeView;
            SetFocusOrder();
            AccessibleMasterDetailPage.ReloadNativeView += AccessibleMasterDetailPage_ReloadNativeView;
        }

        protected override void Dispose(bool disposing)
        {
            // Removing the handler keeps the page's event from holding a reference to this
            // renderer once it is disposed.
            if (disposing && AccessibleMasterDetailPage != null)
                AccessibleMasterDetailPage.ReloadNativeView -= AccessibleMasterDetailPage_ReloadNativeView;
            base.Dispose(disposing);
        }
        private void AccessibleMasterDetailPage_ReloadNativeView()
        {
            // On reload the detail view may have been replaced, so it is made unfocusable again
            // before the order is applied.
            var mainView = GetViewForAccessibility(AccessibleMasterDetailPage.Detail);
            if (mainView == null)
                return;

            // No drawer state is checked, so every reload makes the detail view unfocusable
            // whether the drawer is open or not. Unlike OpenDrawer, no link to the drawer is
            // written here.
            if (Build.VERSION.SdkInt >= BuildVersionCodes.O)
            {
#pragma warning disable CS0618 // Type or member is obsolete
                mainView.SetFocusable(ViewFocusability.NotFocusable);
#pragma warning restore CS0618 // Type or member is obsolete
            }
            else
            {
                mainView.Focusable = false;
                mainView.FocusableInTouchMode = false;
            }

            SetFocusOrder();
        }

        protected override void OnLayout(bool changed, int left, int top, int right, int bottom)
        {
            if (changed)
            {
                SetFocusOrder();
            }
            base.OnLayout(changed, left, top, right, bottom);
        }

        /// <summary>
        /// Same linking rules as the page renderers: Up fills an unset Left, Down sets Forward and
        /// fills an unset Right.
        /// </summary>
        private void SetFocusOrder()
        {
            List<ViewOrderDetails> viewOrderList = AccessibleMasterDetailPage.ViewOrderDetails;
            // With a null or empty list the pass does nothing, and earlier links stay on the
            // views.
            if (viewOrderList != null && viewOrderList.Count > 0)
            {
                foreach (var viewDetails in viewOrderList)
                {
                    var mainView = GetViewForAccessibility(viewDetails.MainView.View);
                    if (mainView != null)
                    {
                        // The configured id replaces the native view's id. If the same view
                        // appears in several entries with different ids, the last entry's id
                        // remains.
                        mainView.Id = viewDetails.MainView.Id;
                        var leftView = GetViewForAccessibility(viewDetails.LeftFocusView?.View);
                        var rightView = GetViewForAccessibility(viewDetails.RightFocusView?.View);
                        var downView = GetViewForAccessibility(viewDetails.DownFocusView?.View);
                        var upView = GetViewForAccessibility(viewDetails.UpFocusView?.View);

                        // Side links are written first so that the Up and Down fallbacks can test
                        // for -1, the value of an unset link.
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
                            // Example: Up=U with no Left gives Up U and Left U, while Up=U with
                            // Left=L gives Left L and Up U. A Left filled on an earlier pass is
                            // not -1, so it is kept.
                            if (mainView.NextFocusLeftId == -1)
                                mainView.NextFocusLeftId = upView.Id;
                        }
                        if (downView != null)
                        {
                            downView.Id = viewDetails.DownFocusView.Id;
                            mainView.NextFocusDownId = downView.Id;
                            // Example: Down=D with Right=R gives Right R, Down D and Forward D.
                            mainView.NextFocusForwardId = downView.Id;
                            if (mainView.NextFocusRightId == -1)
                                mainView.NextFocusRightId = downView.Id;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A Layout returns its renderer view; other elements return the first child of their
        /// renderer, or null.
        /// </summary>
        private Android.Views.View GetViewForAccessibility(VisualElement visualElement)
        {
            if (visualElement == null)
                return null;

            IVisualElementRenderer renderer = Platform.GetRenderer(visualElement);

            // A Layout's renderer is itself the focus target, so its view is returned without
            // looking at children.
            if (visualElement is Layout)
            {
                if (renderer == null)
                    return null;
                else
                    return renderer.View;
            }
            else
            {
                // For other elements the renderer wraps the native control, so its first child is
                // returned when it has one.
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

        public static void SetBackgroundColorDrawables(Android.Views.View view, string strFocusedColor, string strNormalColor)
        {
            // Both colors are parsed before the drawable is built, so a string that ParseColor
            // rejects throws before the view's background is touched.
            var focusedDrawable = new Android.Graphics.Drawables.ColorDrawable(Android.Graphics.Color.ParseColor(strFocusedColor));
            var normalDrawable = new Android.Graphics.Drawables.ColorDrawable(Android.Graphics.Color.ParseColor(strNormalColor));

            var drawable = new Android.Graphics.Drawables.StateListDrawable();
            //make sure focused goes first
            drawable.AddState(new[] { Android.Resource.Attribute.StateFocused }, focusedDrawable);
            // The wildcard matches every state, so it must follow the focused entry.
            drawable.AddState(Android.Util.StateSet.WildCard.ToArray(), normalDrawable);
            view.Background = drawable;
        }

        /// <summary>
        /// Returns #AARRGGBB with alpha first, the form Color.ParseColor accepts, so the result can
        /// be passed to SetBackgroundColorDrawables.
        /// </summary>
        private string GetHexString(Xamarin.Forms.Color color)
        {
            // Default is mapped to Transparent before its components are read.
            if (color == Xamarin.Forms.Color.Default)
            {
                color = Xamarin.Forms.Color.Transparent;
            }
            // Each 0..1 component is scaled and truncated, not rounded. Example: R=1, G=0.5, B=0,
            // A=1 gives 255, 127, 0 and 255, and the string #FFFF7F00.
            int r = (int)(color.R * 255);
            int g = (int)(color.G * 255);
            int b = (int)(color.B * 255);
            int a = (int)(color.A * 255);
            return string.Format("#{0:X2}{1:X2}{2:X2}{3:X2}", a, r, g, b);
        }
    }
}
