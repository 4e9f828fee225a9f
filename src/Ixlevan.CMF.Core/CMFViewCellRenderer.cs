/*
 * Builds view cells through the base renderer and gives them the same default text colour that
 * CMFTextCellRenderer.SetColors applies to text cells.
 */
using System.Diagnostics.CodeAnalysis;
using Ixlevan.CMF.Core.Licensing;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace Ixlevan.CMF.Core
{
    public class CMFViewCellRenderer : ViewCellRenderer
    {
        protected override Android.Views.View GetCellCore(Cell item,
            Android.Views.View convertView,
            Android.Views.ViewGroup parent,
            Android.Content.Context context)
        {
            // The license check runs before each cell view is produced.
            LicenseVerifier.VerifyCMFLicensed();
            var cell = base.GetCellCore(item, convertView, parent, context);
            CMFTextCellRenderer.SetColors(cell);
            return cell;
        }
    }
}
