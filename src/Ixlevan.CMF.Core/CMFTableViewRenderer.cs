/*
 * Recolours section headers in an Android TableView with the header/footer text colour attached to
 * the Forms TableView. The renderer swaps in its own model renderer. That model renderer's GetView
 * takes the row the base adapter builds. It then walks a fixed nesting of LinearLayouts to find
 * the title TextView and the line beneath it. If any level does not match, the row is returned
 * unchanged.
 */
using System;
using Ixlevan.CMF.Core.Licensing;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Android.Widget;

namespace Ixlevan.CMF.Core
{
    public class CMFTableViewRenderer : TableViewRenderer
    {
        protected override TableViewModelRenderer GetModelRenderer(Android.Widget.ListView listView, Xamarin.Forms.TableView view)
        {
            // The license check runs each time a model renderer is created, before the adapter
            // exists.
            LicenseVerifier.VerifyCMFLicensed();
            return new CustomTableViewModelRenderer(Context, listView, view);
        }

        public CMFTableViewRenderer(Android.Content.Context context) : base(context)
        {
        }

        private class CustomTableViewModelRenderer : TableViewModelRenderer
        {
            /// <summary>
            /// A weak reference, so the adapter does not keep the TableView alive; GetView skips
            /// recolouring once it has been collected.
            /// </summary>
            readonly WeakReference<Xamarin.Forms.TableView> _tableView;

            public CustomTableViewModelRenderer(Android.Content.Context context, Android.Widget.ListView listView, Xamarin.Forms.TableView view) : base(context, listView, view)
            {
                _tableView = new WeakReference<Xamarin.Forms.TableView>(view);
            }

            public override Android.Views.View GetView(int position, Android.Views.View convertView, Android.Views.ViewGroup parent)
            {
                // Get the view the list would have shown before
                Android.Views.View view = base.GetView(position, convertView, parent);

                // This is an exact type match, so subclasses of TextCell are not recoloured, and
                // neither is any row if the TableView is gone.
                if (GetCellForPosition(position).GetType() != typeof(Xamarin.Forms.TextCell) ||
                    !_tableView.TryGetTarget(out Xamarin.Forms.TableView tableView))
                {
                    return view;
                }

                var textColor = TableViewProperties.GetHeaderFooterTextColor(tableView);
                if (textColor != Color.Default)
                {
                    var color = textColor.ToAndroid();
                    // Each nesting level is matched by type and by a minimum child count, so
                    // GetChildAt never goes out of range at the level it checks. A layout of a
                    // different shape falls through every case and is returned unmodified.
                    switch (view)
                    {
                        // Set the color for the section header
                        case LinearLayout linearLayout when linearLayout.ChildCount >= 1: // The section header
                            {
                                switch (linearLayout.GetChildAt(0))
                                {
                                    // Set the color for the section header title and bottom line
                                    case LinearLayout linearLayoutTitle when linearLayoutTitle.ChildCount >= 2: // The title and bottom line
                                        {
                                            switch (linearLayoutTitle.GetChildAt(1))
                                            {
                                                // Set the title
                                                case LinearLayout titleLayout when titleLayout.ChildCount >= 2: // The title and containing the text
                                                        // Set the title colour
                                                        if (titleLayout.GetChildAt(0) is TextView title)
                                                            title.SetTextColor(color);

                                                        // Set the bottom line colour
                                                        linearLayout.GetChildAt(1).SetBackgroundColor(color);
                                                    break;
                                            }
                                        }

                                        break;
                                }
                            }
                            break;
                    }
                }

                return view;
            }
        }
    }
}
