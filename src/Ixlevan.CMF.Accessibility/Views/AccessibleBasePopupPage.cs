using System;
using System.Collections.Generic;
using Ixlevan.CMF.Accessibility.Controls;
using Rg.Plugins.Popup.Pages;

namespace Ixlevan.CMF.Accessibility.Views
{
    /// <summary>
    /// Popup page that rebuilds the focus order of its keyboard-tree views each time it appears,
    /// as AccessibleBaseContentPage does.
    /// </summary>
    public class AccessibleBasePopupPage : PopupPage
    {
        public List<ViewOrderDetails> ViewOrderDetails { get; set; }

        /// <summary>
        /// Raised after ViewOrderDetails is rebuilt, so handlers see the new order.
        /// </summary>
        public event Action ReloadNativeView = null;

        protected override void OnAppearing()
        {
            base.OnAppearing();
            this.ViewOrderDetails = AccessibleBaseContentPage.GetKeyboardViewOrder(this);
            ReloadNativeView?.Invoke();
        }
    }
}
