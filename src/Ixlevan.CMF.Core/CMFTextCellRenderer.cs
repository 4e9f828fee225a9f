/*
 * Builds text cell views through the base renderer, then sets their default main text colour from
 * the cached list-item colour. SetColors is public and static so that other cell renderers can
 * reuse it.
 */
using System.Diagnostics.CodeAnalysis;
using Ixlevan.CMF.Core.Licensing;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace Ixlevan.CMF.Core
{
    public class CMFTextCellRenderer : TextCellRenderer
    {
        protected override Android.Views.View GetCellCore(Cell item,
            Android.Views.View convertView,
            Android.Views.ViewGroup parent,
            Android.Content.Context context)
        {
            // The license check runs before each cell view is produced.
            LicenseVerifier.VerifyCMFLicensed();
            var cell = base.GetCellCore(item, convertView, parent, context);
            SetColors(cell);
            return cell;
        }

        public static void SetColors(Android.Views.View view)
        {
            // Views that are not a BaseCellView are left as they are, so custom cell views pass
            // through untouched.
            if (!(view is BaseCellView cell)) return;
            cell.SetDefaultMainTextColor(ColorCache.ListViewItemTextColor);
        }
    }
}
