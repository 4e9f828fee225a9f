/*
 * Applies a keyboard and focus order to the native views of an AccessibleBaseContentPage, taken
 * from the page's ViewOrderDetails list. SetFocusOrder runs when the element is set, on each
 * layout pass that reports a change, and whenever the page raises ReloadNativeView. The renderer
 * subscribes to that event on the new page and unsubscribes from the old page and on dispose. For
 * each entry, it resolves the Forms views to native views through their renderers, gives them the
 * entry's ids, and points the main view's next-focus ids at its neighbours. It also contains a
 * helper that builds a focused/normal background and a color-to-hex converter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.Core.View;
using Ixlevan.CMF.Accessibility.Controls;
using Ixlevan.CMF.Accessibility.Renderers;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using static Ixlevan.CMF.Accessibility.Controls.AccessibleBaseContentPage;
[assembly: ExportRenderer(typeof(AccessibleBaseContentPage), typeof(AccessibleBaseContentPageRenderer))]
namespace Ixlevan.CMF.Accessibility.Renderers
{
    public class AccessibleBaseContentPageRenderer : PageRenderer
    {
        private AccessibleBaseContentPage BaseContentPage
        {
            get => Element as AccessibleBaseContentPage;
        }
        public AccessibleBaseContentPageRenderer(Context context) : base(context)
        {
        }
        protected override void OnElementChanged(ElementChangedEventArgs<Page> e)
        {
            base.OnElementChanged(e);
            // The page this renderer leaves no longer calls it back.
            if (e.OldElement is AccessibleBaseContentPage oldPage)
                oldPage.ReloadNativeView -= BaseContentPage_ReloadNativeView;
            SetFocusOrder();
            BaseContentPage.ReloadNativeView += BaseContentPage_ReloadNativeView;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && BaseContentPage != null)
                BaseContentPage.ReloadNativeView -= BaseContentPage_ReloadNativeView;
            base.Dispose(disposing);
        }

        private void BaseContentPage_ReloadNativeView()
        {
            SetFocusOrder();
        }

        protected override void OnLayout(bool changed, int left, int top, int right, int bottom)
        {
            // Only layouts that change position or size reapply the order. Native views can be
            // recreated, so their ids and links are set again here.
            if (changed)
            {
                SetFocusOrder();
            }
            base.OnLayout(changed, left, top, right, bottom);
        }

        private void SetFocusOrder()
        {
            // A null or empty list leaves every view's focus settings as they are.
            List<ViewOrderDetails> viewOrderList = BaseContentPage.ViewOrderDetails;
            if (viewOrderList != null && viewOrderList.Count > 0)
            {
                foreach (var viewDetails in viewOrderList)
                {
                    var mainView = GetViewForAccessibility(viewDetails.MainView.View);
                    if (mainView != null)
                    {
                        // Ids come from the entry, so next-focus ids from other entries can point
                        // at this view. Each neighbour also receives its id below, so a neighbour
                        // does not need an entry of its own.
                        mainView.Id = viewDetails.MainView.Id;
                        var leftView = GetViewForAccessibility(viewDetails.LeftFocusView?.View);
                        var rightView = GetViewForAccessibility(viewDetails.RightFocusView?.View);
                        var downView = GetViewForAccessibility(viewDetails.DownFocusView?.View);
                        var upView = GetViewForAccessibility(viewDetails.UpFocusView?.View);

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
                            // -1 is Android's "no id" value. Left falls back to the up neighbour
                            // only when no left target has been set on this view, in this pass or
                            // an earlier one. For example, an entry with Up A and no Left makes
                            // moving left also go to A.
                            if (mainView.NextFocusLeftId == -1)
                                mainView.NextFocusLeftId = upView.Id;
                        }
                        if (downView != null)
                        {
                            downView.Id = viewDetails.DownFocusView.Id;
                            mainView.NextFocusDownId = downView.Id;
                            // Down doubles as the forward target, so forward navigation follows
                            // the same order as moving down.
                            mainView.NextFocusForwardId = downView.Id;
                            // Right falls back to the down neighbour in the same way that left
                            // falls back to up.
                            if (mainView.NextFocusRightId == -1)
                                mainView.NextFocusRightId = downView.Id;
                        }
                    }
                }   
            }
        }

        private Android.Views.View GetViewForAccessibility(VisualElement visualElement)
        {
            if (visualElement == null)
                return null;

            IVisualElementRenderer renderer = Platform.GetRenderer(visualElement);

            // A layout's renderer view itself receives the id and focus links. A layout without a
            // renderer gives null.
            if (visualElement is Layout)
            {
                if (renderer == null)
                    return null;
                else
                    return renderer.View;
            }
            else
            {
                // For other elements, a renderer that is a ViewGroup is treated as a wrapper, and
                // its first child receives the id and links. A ViewGroup with no children gives
                // null.
                if(renderer is ViewGroup viewGroup){
                    if(viewGroup.ChildCount > 0)
                    {
                        return viewGroup.GetChildAt(0);
                    }
                } else if (renderer != null)
                {
                    return renderer.View;
                }
                return null;
            }
        }

        public static void SetBackgroundColorDrawables(Android.Views.View view, string strFocusedColor, string strNormalColor)
        {
            // ParseColor accepts strings such as "#RRGGBB" or "#AARRGGBB" and throws an exception
            // on anything it cannot parse.
            var focusedDrawable = new Android.Graphics.Drawables.ColorDrawable(Android.Graphics.Color.ParseColor(strFocusedColor));
            var normalDrawable = new Android.Graphics.Drawables.ColorDrawable(Android.Graphics.Color.ParseColor(strNormalColor));

            var drawable = new Android.Graphics.Drawables.StateListDrawable();
            //make sure focused goes first
            drawable.AddState(new[] { Android.Resource.Attribute.StateFocused }, focusedDrawable);
            // The wildcard matches every state, and StateListDrawable uses the first matching
            // entry. It must therefore come after the focused entry, or the focused color would
            // never show.
            drawable.AddState(Android.Util.StateSet.WildCard.ToArray(), normalDrawable);
            view.Background = drawable;
        }

        /// <summary>
        /// Converts the xamarin forms color to hex string format including alpha value
        /// </summary>
        /// <returns>The hex string.</returns>
        /// <param name="color">Color.</param>
        private string GetHexString(Xamarin.Forms.Color color)
        {
            // Default is not a concrete color, so it is treated as transparent. Example: R=1,
            // G=0.5, B=0, A=1 gives 255, 127 (127.5 truncated), 0 and 255, so the result is
            // "#FFFF7F00", with alpha first.
            if (color == Xamarin.Forms.Color.Default)
            {
                color = Xamarin.Forms.Color.Transparent;
            }
            int r = (int)(color.R * 255);
            int g = (int)(color.G * 255);
            int b = (int)(color.B * 255);
            int a = (int)(color.A * 255);
            return string.Format("#{0:X2}{1:X2}{2:X2}{3:X2}", a, r, g, b);
        }
    }
}
