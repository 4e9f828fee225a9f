/*
 * Holds one view and its focus neighbours in each direction; the master-detail page fills in only
 * up and down.
 */
namespace Ixlevan.CMF.Accessibility.Controls
{
    public class ViewOrderDetails
    {
        public CMFView MainView { get; set; }
        public CMFView LeftFocusView { get; set; }
        public CMFView RightFocusView { get; set; }
        public CMFView UpFocusView { get; set; }
        public CMFView DownFocusView { get; set; }
    }
}
