/*
 * Draws a CircleImage as a circle with a coloured border. DrawChild clips the child image to a
 * circle, restores the canvas, and then strokes the border on top. Changes to border colour or
 * thickness trigger a redraw. Below Lollipop the view is switched to a software layer on first
 * attach.
 */
using System;
using System.ComponentModel;
using System.Runtime;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Ixlevan.CMF.Core.Licensing;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(Ixlevan.CMF.Core.CircleImage), typeof(Ixlevan.CMF.Core.ImageCircleRenderer))]

namespace Ixlevan.CMF.Core
{
    public class ImageCircleRenderer : ImageRenderer
    {
        protected override void OnElementChanged(Xamarin.Forms.Platform.Android.ElementChangedEventArgs<Image> e)
        {
            LicenseVerifier.VerifyCMFLicensed();
            base.OnElementChanged(e);

            // Software rendering is set only on the first attach and only before Lollipop;
            // otherwise the method returns early.
            if (e.OldElement != null || Android.OS.Build.VERSION.SdkInt >= Android.OS.BuildVersionCodes.Lollipop)
                return;
            this.SetLayerType(Android.Views.LayerType.Software, null);
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);
            // Only border colour and border thickness force a redraw; other property changes are
            // left to the base renderer.
            if (!(e.PropertyName == CircleImage.BorderColorProperty.PropertyName) &&
                !(e.PropertyName == CircleImage.BorderThicknessProperty.PropertyName))
                return;

            this.Invalidate();
        }

        protected override bool DrawChild(Canvas canvas, Android.Views.View child, long drawingTime)
        {
            try
            {
                // Density is at least 1, so the border is never thinner than BorderThickness
                // pixels.
                var density = Math.Max(1, Resources.DisplayMetrics.Density);

                var radius = Math.Min(Width, Height) / 2;

                var borderWidth = ((CircleImage)Element).BorderThickness * density;

                // For example, a 200x150 view at density 2 with BorderThickness 3 gives radius 75,
                // borderWidth 6 and innerRadius 72, centred at (100, 75).
                var innerRadius = radius - ((int)borderWidth / 2);

                var clippingPath = new Path();
                clippingPath.AddCircle(Width / 2, Height / 2, innerRadius, Path.Direction.Ccw);

                canvas.Save();
                canvas.ClipPath(clippingPath);

                var result = base.DrawChild(canvas, child, drawingTime);
                // The canvas is restored before the border is drawn, so the stroke is not cut off
                // by the clip.
                canvas.Restore();

                var borderPath = new Path();
                // The stroke is centred on innerRadius, so half the border width lies on each side
                // of it; with the numbers above it spans 69 to 75.
                borderPath.AddCircle(Width / 2, Height / 2, innerRadius, Path.Direction.Ccw);

                var borderPaint = new Paint();
                borderPaint.AntiAlias = true;
                borderPaint.StrokeWidth = borderWidth;
                borderPaint.SetStyle(Paint.Style.Stroke);
                borderPaint.Color = ((CircleImage)Element).BorderColor.ToAndroid();
                canvas.DrawPath(borderPath, borderPaint);

                borderPaint.Dispose();
                borderPath.Dispose();

                return result;
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex);
            }

            // Reached only after an exception, and draws the child without any clipping or border.
            return base.DrawChild(canvas, child, drawingTime);
        }

        public ImageCircleRenderer(Context context) : base(context)
        {
        }
    }
}
