/*
 * Pairs a view with the integer id that identifies it in a focus order.
 */
using Xamarin.Forms;

namespace Ixlevan.CMF.Accessibility.Controls
{
    public class CMFView
    {
        public View View { get; set; }
        public int Id { get; set; }
    }
}
