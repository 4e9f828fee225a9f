/*
 * Styles a CMFBorderedEntry's native text field again after each element property change. When
 * curved corners are enabled, it replaces the background with a rectangle drawable built from the
 * element's background color, border color and width, and corner radius. In every case, it sets 12
 * dp of horizontal padding and keeps the current vertical padding.
 */
using System;
using Android.Content;
using Android.Text;
using Android.Util;
using Ixlevan.CMF.Accessibility.Controls;
using Ixlevan.CMF.Accessibility.Renderers;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Color = Xamarin.Forms.Color;
using GradientDrawable = Android.Graphics.Drawables.GradientDrawable;

[assembly: ExportRenderer(typeof(CMFBorderedEntry), typeof(CMFBorderedEntryRenderer))]
namespace Ixlevan.CMF.Accessibility.Renderers
{
    class CMFBorderedEntryRenderer : EntryRenderer
    {
        public CMFBorderedEntryRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);
            if(Element != null)
            {
                CMFBorderedEntry entryControl = (CMFBorderedEntry)Element;
                if(entryControl.IsCurvedCornersEnabled)
                {
                    GradientDrawable gradientBorder = new GradientDrawable();
                    gradientBorder.SetShape(Android.Graphics.Drawables.ShapeType.Rectangle);
                    gradientBorder.SetColor(entryControl.BackgroundColor.ToAndroid());
                    // SetStroke takes pixels, and BorderWidth is passed unconverted, whereas the
                    // corner radius below is converted from dp.
                    gradientBorder.SetStroke(entryControl.BorderWidth, entryControl.BorderColor.ToAndroid());
                    gradientBorder.SetCornerRadius(DpToPixels(Context, Convert.ToSingle(entryControl.CornerRadius)));

                    Control.SetBackground(gradientBorder);
                }
                Control.SetPadding((int)DpToPixels(Context, 12), Control.PaddingTop, (int)DpToPixels(Context, 12), Control.PaddingBottom);
            }
        }

        public static float DpToPixels(Context context, float valueInDp)
        {
            DisplayMetrics metrics = context.Resources.DisplayMetrics;
            // ApplyDimension multiplies by the display density. For example, 12 dp at density 2.0
            // gives 24 pixels, and the padding cast drops any fraction.
            return TypedValue.ApplyDimension(ComplexUnitType.Dip, valueInDp, metrics);
        }
    }
}
