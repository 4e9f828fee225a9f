/*
 * Builds a Xamarin.Forms accordion: a header row with a text label and an icon label that toggles
 * the visibility of the body content when tapped. The bindable properties are read by a
 * StackLayout control template through TemplateBinding paths that start with "Parent.", so each
 * template element follows the accordion's own values. Each change to IsBodyVisible runs
 * UpdateBodyVisibility, which swaps the icon text and then recomputes HeaderActualBackgroundColor,
 * the color the header row is bound to. Optionally, expanding and collapsing animate the content's
 * ScaleY. The header can also hide on scroll, through a subscription made when content is
 * assigned.
 */
using System;
using System.Reactive;
using Ixlevan.CMF.Core.Licensing;
using Ixlevan.CMF.Core.Shared.Effects;
using Ixlevan.CMF.Core.Shared.Helpers;
using Xamarin.Forms;

namespace Ixlevan.CMF.Core
{
    /// <summary>
    /// In XAML, child content placed inside the accordion is assigned to AccordionContent, which
    /// the template shows in its body presenter.
    /// </summary>
    [ContentProperty("AccordionContent")]
    public class CMFAccordion : ContentView
    {
        /// <summary>
        /// Each accordion gets its own template instance, applied to the inner ContentView in
        /// InitializeComponent.
        /// </summary>
        private ControlTemplate accordionTemplate = new ControlTemplate(typeof(AccordionTemplate));
        /// <summary>
        /// Scroll position recorded at the last header hide or show; it starts at 0 and is not
        /// reset when new content is subscribed.
        /// </summary>
        private double lastScrollAmount;
        /// <summary>
        /// Holds the active scroll subscription so it can be disposed when AccordionContent is
        /// replaced.
        /// </summary>
        private IDisposable hideHeaderSubscription;

        #region Property definitions

        public Xamarin.Forms.View AccordionContent
        {
            get { return (Xamarin.Forms.View)GetValue(AccordionContentProperty); }
            set { SetValue(AccordionContentProperty, value); }
        }

        public Thickness HeaderPadding
        {
            get { return (Thickness)GetValue(HeaderPaddingProperty); }
            set { SetValue(HeaderPaddingProperty, value); }
        }

        public Color HeaderBackgroundColor
        {
            get { return (Color)GetValue(HeaderBackgroundColorProperty); }
            set { SetValue(HeaderBackgroundColorProperty, value); }
        }

        public Color HeaderOpenedBackgroundColor
        {
            get { return (Color)GetValue(HeaderOpenedBackgroundColorProperty); }
            set { SetValue(HeaderOpenedBackgroundColorProperty, value); }
        }

        /// <summary>
        /// The header row binds to this value rather than to HeaderBackgroundColor or
        /// HeaderOpenedBackgroundColor. UpdateHeaderBackgroundColor overwrites it whenever the body
        /// state or either source color changes.
        /// </summary>
        public Color HeaderActualBackgroundColor
        {
            get { return (Color)GetValue(HeaderActualBackgroundColorProperty); }
            set { SetValue(HeaderActualBackgroundColorProperty, value); }
        }

        public Color HeaderTextColor
        {
            get { return (Color)GetValue(HeaderTextColorProperty); }
            set { SetValue(HeaderTextColorProperty, value); }
        }

        public string HeaderTextFontFamily
        {
            get { return (string)GetValue(HeaderTextFontFamilyProperty); }
            set { SetValue(HeaderTextFontFamilyProperty, value); }
        }

        /// <summary>
        /// A binding sets the value through SetValue directly and skips this setter, so the extra
        /// OnPropertyChanged call only fires when code assigns the property.
        /// </summary>
        public string HeaderText
        {
            get { return (string)GetValue(HeaderTextProperty); }
            set { SetValue(HeaderTextProperty, value);
                OnPropertyChanged("HeaderText");
            }
        }
        
        public string HeaderIconExpandText
        {
            get { return (string)GetValue(HeaderIconExpandTextProperty); }
            set { SetValue(HeaderIconExpandTextProperty, value);
                OnPropertyChanged("HeaderIconExpandText");  
            }
        }

        public string HeaderIconCollapseText
        {
            get { return (string)GetValue(HeaderIconCollapseTextProperty); }
            set { SetValue(HeaderIconCollapseTextProperty, value);
                OnPropertyChanged("HeaderIconCollapseText");
            }
        }

        /// <summary>
        /// Normally written only by UpdateBodyVisibility, which copies the collapse text when the
        /// body is shown and the expand text when it is hidden.
        /// </summary>
        public string HeaderIconText
        {
            get { return (string)GetValue(HeaderIconTextProperty); }
            set { SetValue(HeaderIconTextProperty, value);
                OnPropertyChanged("HeaderIconText");
            }
        }

        public Color HeaderIconTextColor
        {
            get { return (Color)GetValue(HeaderIconTextColorProperty); }
            set { SetValue(HeaderIconTextColorProperty, value); }
        }

        public string HeaderIconFontFamily
        {
            get { return (string)GetValue(HeaderIconFontFamilyProperty); }
            set { SetValue(HeaderIconFontFamilyProperty, value); }
        }

        public Color BodyBackgroundColor
        {
            get { return (Color)GetValue(BodyBackgroundColorProperty); }
            set { SetValue(BodyBackgroundColorProperty, value); }
        }

        public bool IsHeaderVisible
        {
            get { return (bool)GetValue(IsHeaderVisibleProperty); }
            set { SetValue(IsHeaderVisibleProperty, value); }
        }

        /// <summary>
        /// Changing this runs UpdateBodyVisibility with the new value, which updates the icon text
        /// and header color. The template binds the body presenter's IsVisible to it.
        /// </summary>
        public bool IsBodyVisible
        {
            get { return (bool)GetValue(IsBodyVisibleProperty); }
            set { SetValue(IsBodyVisibleProperty, value); }
        }

        /// <summary>
        /// Only takes effect if it is already true when AccordionContent is assigned; setting it
        /// afterwards subscribes nothing.
        /// </summary>
        public bool HideHeaderOnScroll
        {
            get { return (bool)GetValue(HideHeaderOnScrollProperty); }
            set { SetValue(HideHeaderOnScrollProperty, value); }
        }

        public bool AnimatedExpandCollapse
        {
            get { return (bool)GetValue(AnimatedExpandCollapseProperty); }
            set { SetValue(AnimatedExpandCollapseProperty, value); }
        }

        public static BindableProperty HeaderPaddingProperty =
             BindableProperty.Create(nameof(HeaderPadding), typeof(Thickness), typeof(CMFAccordion), new Thickness(10));
        
        /// <summary>
        /// Both header color properties refresh HeaderActualBackgroundColor on change, so editing
        /// the color for the current state takes effect immediately.
        /// </summary>
        public static BindableProperty HeaderBackgroundColorProperty =
            BindableProperty.Create(nameof(HeaderBackgroundColor), typeof(Color), typeof(CMFAccordion), Color.FromHex("#062D3C"), propertyChanged: (bindable, oldVal, newVal) => ((CMFAccordion)bindable).UpdateHeaderBackgroundColor());

        public static BindableProperty HeaderOpenedBackgroundColorProperty =
            BindableProperty.Create(nameof(HeaderOpenedBackgroundColor), typeof(Color), typeof(CMFAccordion), Color.FromHex("#093E52"), propertyChanged: (bindable, oldVal, newVal) => ((CMFAccordion)bindable).UpdateHeaderBackgroundColor());

        /// <summary>
        /// Not public, so only this class's code and the template binding use it.
        /// </summary>
        static BindableProperty HeaderActualBackgroundColorProperty = 
            BindableProperty.Create(nameof(HeaderActualBackgroundColor), typeof(Color), typeof(CMFAccordion));

        public static BindableProperty HeaderTextColorProperty = 
            BindableProperty.Create(nameof(HeaderTextColor), typeof(Color), typeof(CMFAccordion), Color.White);

        public static BindableProperty HeaderIconTextColorProperty = 
            BindableProperty.Create(nameof(HeaderIconTextColor), typeof(Color), typeof(CMFAccordion), Color.White);

        public static BindableProperty HeaderTextFontFamilyProperty = 
            BindableProperty.Create(nameof(HeaderTextFontFamily), typeof(string), typeof(CMFAccordion));
        
        public static BindableProperty HeaderTextProperty = 
            BindableProperty.Create(nameof(HeaderText), typeof(string), typeof(CMFAccordion));
        
        /// <summary>
        /// The default "+" equals the expand text default, so a new, collapsed accordion shows "+"
        /// before UpdateBodyVisibility has ever run.
        /// </summary>
        static BindableProperty HeaderIconTextProperty = 
            BindableProperty.Create(nameof(HeaderIconText), typeof(string), typeof(CMFAccordion), defaultValue: "+");

        /// <summary>
        /// Changing either icon text reapplies the icon for the current IsBodyVisible, so the new
        /// glyph appears without a toggle.
        /// </summary>
        public static BindableProperty HeaderIconExpandTextProperty =
            BindableProperty.Create(nameof(HeaderIconExpandText), typeof(string), typeof(CMFAccordion),"+", propertyChanged: (bindable, oldVal, newVal) => ((CMFAccordion)bindable).UpdateBodyVisibility(((CMFAccordion)bindable).IsBodyVisible));

        public static BindableProperty HeaderIconCollapseTextProperty =
            BindableProperty.Create(nameof(HeaderIconCollapseText), typeof(string), typeof(CMFAccordion), "-", propertyChanged: (bindable, oldVal, newVal) => ((CMFAccordion)bindable).UpdateBodyVisibility(((CMFAccordion)bindable).IsBodyVisible));

        public static BindableProperty HeaderIconFontFamilyProperty =
            BindableProperty.Create(nameof(HeaderIconFontFamily), typeof(string), typeof(CMFAccordion));

        public static BindableProperty BodyBackgroundColorProperty =
             BindableProperty.Create(nameof(BodyBackgroundColor), typeof(Color), typeof(CMFAccordion), Color.FromHex("#ECECEC"));

        public static BindableProperty IsHeaderVisibleProperty =
            BindableProperty.Create(nameof(IsHeaderVisible), typeof(bool), typeof(CMFAccordion), true);

        public static BindableProperty IsBodyVisibleProperty =
            BindableProperty.Create(nameof(IsBodyVisible), typeof(bool), typeof(CMFAccordion), false, propertyChanged: (bindable, oldVal, newVal) => ((CMFAccordion)bindable).UpdateBodyVisibility((bool)newVal));

        public static BindableProperty AnimatedExpandCollapseProperty =
            BindableProperty.Create(nameof(AnimatedExpandCollapse), typeof(bool), typeof(CMFAccordion), false);

        public static BindableProperty HideHeaderOnScrollProperty =
            BindableProperty.Create(nameof(HideHeaderOnScroll), typeof(bool), typeof(CMFAccordion), false);

        /// <summary>
        /// The callback subscribes only when HideHeaderOnScroll is true at the moment content is
        /// set. Clearing the flag later does not dispose an existing subscription.
        /// </summary>
        public static readonly BindableProperty AccordionContentProperty =
            BindableProperty.Create(nameof(AccordionContent), typeof(Xamarin.Forms.View), typeof(CMFAccordion), propertyChanged: (bindable, oldVal, newVal) =>
            {
                if (((CMFAccordion)bindable).HideHeaderOnScroll)
                {
                    ((CMFAccordion)bindable).AddHideHeaderScrollEvent((Xamarin.Forms.View)newVal);
                }
            });

        /// <summary>
        /// The header's tap gesture binds to this command, which InitializeComponent sets to
        /// ToggleAccordionState.
        /// </summary>
        private static readonly BindableProperty TapCommandProperty = BindableProperty.Create(nameof(TapCommand), typeof(Command), typeof(CMFAccordion));
        public Command TapCommand
        {
            get { return (Command)GetValue(TapCommandProperty); }
            set { SetValue(TapCommandProperty, value); }
        }

        #endregion
        /// <summary>
        /// The license check runs before any layout is built. The final call is needed because
        /// IsBodyVisible starts at its default value without raising propertyChanged, so
        /// HeaderActualBackgroundColor would otherwise never get its collapsed color.
        /// </summary>
        public CMFAccordion()
        {
            LicenseVerifier.VerifyCMFLicensed();
            InitializeComponent();
            UpdateHeaderBackgroundColor();
        }

        #region Layout setup
        /// <summary>
        /// Calling this again replaces both the tap command and the inner ContentView.
        /// </summary>
        public void InitializeComponent()
        {
            TapCommand = new Command(() =>
            {
                ToggleAccordionState();
            });

            Content = new Xamarin.Forms.ContentView { ControlTemplate = accordionTemplate };
        }

        /// <summary>
        /// The template is applied to the inner ContentView, whose Parent is the accordion. That is
        /// why every TemplateBinding path begins with "Parent." to reach the accordion's
        /// properties.
        /// </summary>
        private class AccordionTemplate : StackLayout
        {
            public AccordionTemplate()
            {
                Orientation = StackOrientation.Vertical;
                SetBinding(BackgroundColorProperty, new TemplateBinding("Parent.BodyBackgroundColor"));
                VerticalOptions = LayoutOptions.StartAndExpand;
                Spacing = 0;
                // The header row's visibility, padding and background follow IsHeaderVisible,
                // HeaderPadding and HeaderActualBackgroundColor. Hiding it on scroll therefore
                // removes the whole row.
                var headerLayout = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                };
                headerLayout.SetBinding(IsVisibleProperty, new TemplateBinding("Parent.IsHeaderVisible"));
                headerLayout.SetBinding(PaddingProperty, new TemplateBinding("Parent.HeaderPadding"));
                headerLayout.SetBinding(BackgroundColorProperty, new TemplateBinding("Parent.HeaderActualBackgroundColor"));
                
                var headerTextLabel = new Label
                {
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                };
                headerTextLabel.SetBinding(Label.TextProperty, new TemplateBinding("Parent.HeaderText"));
                headerTextLabel.SetBinding(Label.TextColorProperty, new TemplateBinding("Parent.HeaderTextColor"));
                headerTextLabel.SetBinding(Label.FontFamilyProperty, new TemplateBinding("Parent.HeaderTextFontFamily"));
                headerLayout.Children.Add(headerTextLabel);

                // Pushed to the right edge with a 10-unit left gap from the header text, which
                // expands to fill the remaining width.
                var headerIconLabel = new Label
                {
                    HorizontalOptions = LayoutOptions.End,
                    Margin = new Thickness(10, 0, 0, 0),
                };
                headerIconLabel.SetBinding(Label.TextProperty, new TemplateBinding("Parent.HeaderIconText"));
                headerIconLabel.SetBinding(Label.TextColorProperty, new TemplateBinding("Parent.HeaderIconTextColor"));
                headerIconLabel.SetBinding(Label.FontFamilyProperty, new TemplateBinding("Parent.HeaderIconFontFamily"));
                headerLayout.Children.Add(headerIconLabel);

                // The gesture sits on the whole header row, so a tap on either label or on the
                // padding toggles the body.
                var headerTapGesture = new TapGestureRecognizer();
                headerTapGesture.SetBinding(TapGestureRecognizer.CommandProperty, new TemplateBinding("Parent.TapCommand"));
                headerLayout.GestureRecognizers.Add(headerTapGesture);

                Children.Add(headerLayout);

                // Clipping keeps the scaled content inside the presenter's bounds during the
                // ScaleY animations.
                var accordionContentPresenter = new ContentPresenter { IsClippedToBounds = true };
                accordionContentPresenter.SetBinding(IsVisibleProperty, new TemplateBinding("Parent.IsBodyVisible"));
                accordionContentPresenter.SetBinding(ContentPresenter.ContentProperty, new TemplateBinding("Parent.AccordionContent"));
                Children.Add(accordionContentPresenter);

            }
        }

        /// <summary>
        /// Reads the IsBodyVisible property, not a parameter. For example, when the body is shown
        /// it picks HeaderOpenedBackgroundColor, with a default of #093E52.
        /// </summary>
        public void UpdateHeaderBackgroundColor()
        {
            if (IsBodyVisible)
            {
                HeaderActualBackgroundColor = HeaderOpenedBackgroundColor;
            }
            else
            {
                HeaderActualBackgroundColor = HeaderBackgroundColor;
            }
        }

        /// <summary>
        /// Only the icon choice uses isVisible; the header color reads IsBodyVisible itself. When
        /// called from the icon text callbacks, the two values are the same.
        /// </summary>
        public void UpdateBodyVisibility(bool isVisible)
        {
            if (isVisible)
            {
                HeaderIconText = HeaderIconCollapseText;
            }
            else
            {
                HeaderIconText = HeaderIconExpandText;
            }
            UpdateHeaderBackgroundColor();
        }

        #endregion

        /// <summary>
        /// Requires AccordionContent to be set, because it is dereferenced unconditionally. AnchorY
        /// 0 pins scaling to the top edge, so the content grows and shrinks downward from the
        /// header.
        /// </summary>
        void ToggleAccordionState()
        {
            AccordionContent.AnchorY = 0;
            // Runs after the collapse animation ends, so the body stays visible while it shrinks
            // and is only hidden once ScaleY reaches 0.
            Action<double, bool> contractionCallback = (d, b) =>
            {
                IsBodyVisible = !IsBodyVisible;
            };
            // Collapse animates ScaleY from 1 to 0 over 250 ms, with a frame every 16 ms. The
            // content is left at ScaleY 0, which the next expand animation starts from.
            if (IsBodyVisible && AnimatedExpandCollapse == true)
            {
                new Animation(v => AccordionContent.ScaleY = v, 1, 0, Easing.CubicInOut)
                .Commit(this, "ContractAnimation", 16, 250, finished: contractionCallback);
            }
            else if (IsBodyVisible == false && AnimatedExpandCollapse == true)
            {
                // The body is made visible before the expand animation, so the content is on
                // screen while its ScaleY grows from 0 to 1.
                IsBodyVisible = !IsBodyVisible;
                new Animation(v => AccordionContent.ScaleY = v, 0, 1, Easing.CubicInOut)
                .Commit(this, "ExpandAnimation", 16, 250);
            }
            else
            {
                // Without animation, the toggle only flips IsBodyVisible, and its property
                // callback updates the icon and header color.
                IsBodyVisible = !IsBodyVisible;
            }
        }

        #region ShowHeader
        /// <summary>
        /// Each time content is assigned, its subscription replaces and disposes the previous one. When the helper
        /// returns no listener, nothing is subscribed and the header stays as it is. The header
        /// hides only after the content has scrolled more than 150 past the last recorded position,
        /// and shows again on any scroll back above it. For example, starting from 0, a scroll to
        /// 140 does nothing; at 151 the header hides and 151 is recorded; at 100 it shows again and
        /// 100 is recorded.
        /// </summary>
        void AddHideHeaderScrollEvent(Xamarin.Forms.View view)
        {
            // The helper may return null, in which case the old subscription is still disposed and
            // the field becomes null.
            var listener = view.ScrollEventFromScrollableView();
            hideHeaderSubscription?.Dispose();
            hideHeaderSubscription = listener?.Subscribe(x =>
            {
                if (x.EventArgs.ScrollY > lastScrollAmount + 150)
                {
                    IsHeaderVisible = false;
                    // Recording the position where the header hid means a further hide needs
                    // another 150 of scrolling past it, while any upward scroll shows the header
                    // again.
                    lastScrollAmount = x.EventArgs.ScrollY;
                }
                else if (x.EventArgs.ScrollY < lastScrollAmount)
                {
                    IsHeaderVisible = true;
                    lastScrollAmount = x.EventArgs.ScrollY;
                }
            });
        }
        #endregion
    }
}
