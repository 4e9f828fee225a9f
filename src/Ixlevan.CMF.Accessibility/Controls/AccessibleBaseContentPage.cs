using System;
using System.Collections.Generic;
using System.Linq;
using Ixlevan.CMF.Accessibility.Helpers;
using Xamarin.Forms;

namespace Ixlevan.CMF.Accessibility.Controls
{
    /// <summary>
    /// Content page that rebuilds the up/down focus order of its keyboard-tree views each time it
    /// appears, then asks the native side to apply it.
    /// </summary>
    public class AccessibleBaseContentPage : ContentPage
    {
        /// <summary>
        /// Marks a view as part of the keyboard focus order of its page.
        /// </summary>
        public static readonly BindableProperty IsInKeyboardViewTreeProperty =
            BindableProperty.CreateAttached("IsInKeyboardViewTree", typeof(bool), typeof(AccessibleBaseContentPage), false);

        public static bool GetIsInKeyboardViewTree(BindableObject view) => (bool)view.GetValue(IsInKeyboardViewTreeProperty);

        public static void SetIsInKeyboardViewTree(BindableObject view, bool value) => view.SetValue(IsInKeyboardViewTreeProperty, value);

        public List<ViewOrderDetails> ViewOrderDetails { get; set; }

        /// <summary>
        /// Raised after ViewOrderDetails is rebuilt, so handlers see the new order.
        /// </summary>
        public event Action ReloadNativeView = null;

        protected override void OnAppearing()
        {
            base.OnAppearing();
            this.ViewOrderDetails = GetKeyboardViewOrder(this);
            ReloadNativeView?.Invoke();
        }

        /// <summary>
        /// The focus order of the page's keyboard-tree views, as AccessibleMasterDetailPage builds
        /// it for its master: ids from Constants.BaseViewId, each view down to the next and up to
        /// the one before, the last down to the first.
        /// </summary>
        internal static List<ViewOrderDetails> GetKeyboardViewOrder(Page page)
        {
            List<CMFView> views = page.GetChildren<View>().Where(GetIsInKeyboardViewTree)
                .Select((view, i) => new CMFView { View = view, Id = i + Constants.BaseViewId }).ToList();

            List<ViewOrderDetails> viewOrder = new List<ViewOrderDetails>();
            for (int i = 0; i < views.Count; i++)
            {
                ViewOrderDetails details = new ViewOrderDetails { MainView = views[i] };
                if (i > 0)
                {
                    details.UpFocusView = views[i - 1];
                }

                if (views.Count > 1)
                {
                    details.DownFocusView = views[(i + 1) % views.Count];
                }

                viewOrder.Add(details);
            }

            return viewOrder;
        }
    }
}
