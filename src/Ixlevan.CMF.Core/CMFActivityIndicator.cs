/*
 * Shows a view supplied through ActivityIndicatorContent and loops the animations that view
 * provides. Assigning content that implements IActivityIndicator copies its animation map into
 * _animations and calls Start. Start commits each animation on its target with a repeat callback
 * that reads _playing. Stop clears that flag, so each loop ends after its current pass, and drops
 * the map.
 */
using Ixlevan.CMF.Core.Licensing;
using Ixlevan.CMF.Core.Shared.Controls;
using System.Collections.Generic;
using Xamarin.Forms;

namespace Ixlevan.CMF.Core
{
    public class CMFActivityIndicator : ContentView
    {
        /// <summary>
        /// Content that is not an IActivityIndicator is still shown, but it leaves _animations and
        /// the playing state unchanged.
        /// </summary>
        public static readonly BindableProperty ActivityIndicatorContentProperty = BindableProperty.Create(propertyName: nameof(ActivityIndicatorContent), returnType: typeof(View), declaringType: typeof(CMFActivityIndicator), defaultBindingMode: BindingMode.TwoWay, propertyChanged: (bindable, oldVal, newVal) =>
        {
            if (newVal is IActivityIndicator)
            {
                // Setting this property starts the loop, so reading it leaves a stopped indicator
                // stopped.
                ((CMFActivityIndicator)bindable)._animations = ((IActivityIndicator)newVal).Animations;
                ((CMFActivityIndicator)bindable).Start();
            }
        });
        public View ActivityIndicatorContent
        {
            get
            {
                return (View)GetValue(ActivityIndicatorContentProperty);
            }

            set
            {
                SetValue(ActivityIndicatorContentProperty, value);
            }
        }

        /// <summary>
        /// The value is stored as an int but read as a uint; the default of 2000 becomes the
        /// per-pass length passed to Commit, in milliseconds.
        /// </summary>
        public static BindableProperty AnimationLengthProperty = BindableProperty.Create(propertyName: nameof(AnimationLength), returnType: typeof(int), declaringType: typeof(CMFActivityIndicator), defaultValue: 2000, defaultBindingMode: BindingMode.TwoWay);
        public uint AnimationLength
        {
            get
            {
                return (uint)(int)GetValue(AnimationLengthProperty);
            }

            set
            {
                SetValue(AnimationLengthProperty, (int)value);
            }
        }
        ControlTemplate activityIndicatorTemplate = new ControlTemplate(typeof(CMFActivityIndicatorTemplate));
        bool _playing = false;
        Dictionary<IAnimatable, Animation> _animations;
        public CMFActivityIndicator()
        {
            // Verify License first
            LicenseVerifier.VerifyCMFLicensed();

            this.InitializeComponent();
        }

        /// <summary>
        /// Proportional bounds (0.5, 0.5, 1, 1) with all flags centre the ContentPresenter at full
        /// width and height. The binding path starts at the templated inner ContentView, whose
        /// Parent is the indicator itself.
        /// </summary>
        class CMFActivityIndicatorTemplate : AbsoluteLayout
        {
            public CMFActivityIndicatorTemplate()
            {
                var c = new ContentPresenter();
                c.SetBinding(ContentPresenter.ContentProperty, new TemplateBinding("Parent.ActivityIndicatorContent"));
                Children.Add(c);
                SetLayoutBounds(c, new Rectangle(0.5, 0.5, 1, 1));
                SetLayoutFlags(c, AbsoluteLayoutFlags.All);
            }
        }

        public void InitializeComponent()
        {
            ContentView view = new ContentView();
            view.ControlTemplate = activityIndicatorTemplate;
            Content = view;
        }

        public void Start()
        {
            _playing = true;

            // With no map yet, _playing is still set to true, but nothing runs until content
            // supplies a map.
            if (_animations == null)
            {
                return;
            }

            foreach (KeyValuePair<IAnimatable, Animation> animation in _animations)
            {
                animation.Value.Commit(animation.Key, "Loop", length: AnimationLength,
                   repeat: () =>
                   {
                       // This is checked at the end of every pass, so once Stop sets it to false
                       // the animation finishes its current pass and stops.
                       return _playing;
                   }
                );
            }
        }

        public void Stop()
        {
            _playing = false;
            // Clearing the set means a later Start does nothing until the content property is set
            // again.
            _animations = null;
        }
    }
}
