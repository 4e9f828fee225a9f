// Stand-in for the Xamarin.Forms Android platform: the renderers of the label, slider, progress
// bar, activity indicator, picker, time picker and image, each showing its element by a native
// control it creates on the first element, as the platform's do. The label's and the image's are
// registered as the platform registers its own.
using Android.Content;
using Android.Widget;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using AProgressBar = Android.Widget.ProgressBar;

[assembly: ExportRenderer(typeof(Label), typeof(LabelRenderer))]
[assembly: ExportRenderer(typeof(Image), typeof(ImageRenderer))]

namespace Xamarin.Forms.Platform.Android
{
    public partial class LabelRenderer : ViewRenderer<Label, TextView>
    {
        public LabelRenderer(Context context)
            : base(context)
        {
        }

        /// <summary>
        /// Text is copied only when the element changes, so later Text changes and the label's
        /// font, colour and formatted text are not shown, unlike the platform renderer, which
        /// follows each property.
        /// </summary>
        protected override void OnElementChanged(ElementChangedEventArgs<Label> e)
        {
            base.OnElementChanged(e);
            if (this.Control == null)
            {
                this.SetNativeControl(new TextView(this.Context));
            }

            this.Control.Text = e.NewElement?.Text;
        }
    }

    public partial class SliderRenderer : ViewRenderer<Slider, SeekBar>
    {
        public SliderRenderer(Context context)
            : base(context)
        {
        }

        /// <summary>
        /// The seek bar takes no range or progress from the slider, and moving it sets no Value,
        /// unlike the platform renderer.
        /// </summary>
        protected override void OnElementChanged(ElementChangedEventArgs<Slider> e)
        {
            base.OnElementChanged(e);
            if (this.Control == null)
            {
                this.SetNativeControl(new SeekBar(this.Context));
            }
        }
    }

    public partial class ProgressBarRenderer : ViewRenderer<ProgressBar, AProgressBar>
    {
        public ProgressBarRenderer(Context context)
            : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<ProgressBar> e)
        {
            base.OnElementChanged(e);
            if (this.Control == null)
            {
                this.SetNativeControl(new AProgressBar(this.Context) { Indeterminate = false });
            }
        }
    }

    public partial class ActivityIndicatorRenderer : ViewRenderer<ActivityIndicator, AProgressBar>
    {
        public ActivityIndicatorRenderer(Context context)
            : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<ActivityIndicator> e)
        {
            base.OnElementChanged(e);
            if (this.Control == null)
            {
                this.SetNativeControl(new AProgressBar(this.Context) { Indeterminate = true });
            }
        }
    }

    public partial class PickerRenderer : ViewRenderer<Picker, EditText>
    {
        public PickerRenderer(Context context)
            : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Picker> e)
        {
            base.OnElementChanged(e);
            if (this.Control == null)
            {
                this.SetNativeControl(new EditText(this.Context));
            }

            // SelectedItem's ToString is shown once; the platform renderer also uses
            // ItemDisplayBinding and follows later selections.
            this.Control.Text = e.NewElement?.SelectedItem?.ToString();
        }
    }

    public partial class TimePickerRenderer : ViewRenderer<TimePicker, EditText>
    {
        public TimePickerRenderer(Context context)
            : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<TimePicker> e)
        {
            base.OnElementChanged(e);
            if (this.Control == null)
            {
                this.SetNativeControl(new EditText(this.Context));
            }

            this.Control.Text = e.NewElement == null ? null : System.DateTime.Today.Add(e.NewElement.Time).ToString(e.NewElement.Format);
        }
    }

    public partial class ImageRenderer : ViewRenderer<Image, ImageView>
    {
        public ImageRenderer(Context context)
            : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Image> e)
        {
            base.OnElementChanged(e);
            if (this.Control == null)
            {
                this.SetNativeControl(new ImageView(this.Context));
            }
        }
    }
}
