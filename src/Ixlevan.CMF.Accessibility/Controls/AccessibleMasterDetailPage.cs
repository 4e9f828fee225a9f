/*
 * Each time it appears, the page builds a vertical focus order for the views in its master pane,
 * then raises ReloadNativeView. ApplyKeyboardNavigation keeps the master's child views that are
 * marked as in the keyboard view tree. It wraps each one in a CMFView whose id counts up from
 * Constants.BaseViewId, and links neighbours into ViewOrderDetails.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Ixlevan.CMF.Accessibility.Helpers;

namespace Ixlevan.CMF.Accessibility.Controls
{
    public class AccessibleMasterDetailPage : Xamarin.Forms.MasterDetailPage
    {
        public List<ViewOrderDetails> ViewOrderDetails { get; set; }
        /// <summary>
        /// Raised after ViewOrderDetails is rebuilt, so subscribers read the new order.
        /// </summary>
        public event Action ReloadNativeView = null;

        public void OnCloseIconTapped(object sender, EventArgs e)
        {
            // Closes the flyout of the application's main page, which need not be this instance.
            var mainpage = Application.Current.MainPage as MasterDetailPage;
            mainpage.IsPresented = false;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            ApplyKeyboardNavigation();
            ReloadNativeView?.Invoke();
        }

        protected void ApplyKeyboardNavigation()
        {
            List<View> listViews = this.Master.GetChildren<View>().ToList().FindAll(objView => AccessibleBaseContentPage.GetIsInKeyboardViewTree(objView));

            List<CMFView> views = new List<CMFView>();

            List<ViewOrderDetails> viewOrder = new List<ViewOrderDetails>();
            
            for (int i = 0; i < listViews.Count; i++)
            {
                CMFView cmfView = new CMFView();
                cmfView.View = listViews[i];
                cmfView.Id = i + Constants.BaseViewId;
                views.Add(cmfView);
            }

            for (int i = 0; i < views.Count; i++)
            {
                ViewOrderDetails details = new ViewOrderDetails();
                details.MainView = views[i];

                // For views A, B and C: A gets down B; B gets up A and down C; C gets up B and
                // down A. Only down wraps, from last to first, and a lone view gets no links.
                if (i == 0)
                {
                    if (views.Count > 1)
                        details.DownFocusView = views[i + 1];
                }
                else if (i == views.Count - 1)
                {
                    details.UpFocusView = views[i - 1];
                    details.DownFocusView = views[0];
                }
                else
                {
                    details.UpFocusView = views[i - 1];
                    details.DownFocusView = views[i + 1];
                }
                viewOrder.Add(details);
            }
            // Replaced rather than appended, so each appearance leaves only the latest order.
            this.ViewOrderDetails = new List<ViewOrderDetails>();
            this.ViewOrderDetails.AddRange(viewOrder);
        }
    }
}
