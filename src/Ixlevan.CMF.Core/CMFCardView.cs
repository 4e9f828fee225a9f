/*
 * Builds a tappable card: the caller's view goes into CardViewContent, and the card shows it
 * through a ContentView whose control template is CMFCardViewFrame. That frame reads the card's
 * Elevation, Command and CardViewContent through TemplateBinding. On UWP an AbsoluteLayout stacks
 * a CMFCardViewShadowView under that container, and both fill the card. Taps run the card's
 * Command, which raises Tapped, either through a TapGestureRecognizer or, where XamEffects works,
 * through the frame's touch effect.
 */
using System;
using System.Windows.Input;
using Ixlevan.CMF.Core.Licensing;
using Ixlevan.CMF.Core.Shared.Helpers;
using Xamarin.Forms;

namespace Ixlevan.CMF.Core
{
	/// <summary>
	/// XAML children go into CardViewContent, so they don't replace the Content tree that
	/// InitializeComponent builds.
	/// </summary>
	[ContentProperty(nameof(CardViewContent))]
	public class CMFCardView : ContentView
	{
		/// <summary>
		/// The frame's ContentPresenter shows this view through TemplateBinding.
		/// </summary>
		public static readonly BindableProperty CardViewContentProperty = BindableProperty.Create(nameof(CardViewContent), typeof(View), typeof(CMFCardView));
		/// <summary>
		/// The default is 4.0f, and the frame's CustomElevation and the UWP shadow view follow it.
		/// </summary>
		public static BindableProperty ElevationProperty = BindableProperty.Create(nameof(Elevation), typeof(float), typeof(CMFCardView), 4.0f);
		public static readonly BindableProperty CommandProperty = BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(CMFCardView), null, BindingMode.TwoWay);
		public static readonly BindableProperty CommandParameterProperty = BindableProperty.Create(nameof(CommandParameter), typeof(object), typeof(CMFCardView));

		public event EventHandler<EventArgs> Tapped;
		/// <summary>
		/// The handler is passed this as sender, not the sender argument, and gets the card's
		/// BindingContext inside the TappedEventArgs.
		/// </summary>
		protected void OnTapped(object sender, TappedEventArgs args) => Tapped?.Invoke(this, args);

		public View CardViewContent
		{
			set => SetValue(CardViewContentProperty, value);
			get => (View)GetValue(CardViewContentProperty);
		}

		public ICommand Command
		{
			set => SetValue(CommandProperty, value);
			get => (ICommand)GetValue(CommandProperty);
		}

		public object CommandParameter
		{
			set => SetValue(CommandParameterProperty, value);
			get => GetValue(CommandParameterProperty);
		}

		public float Elevation
		{
			set => SetValue(ElevationProperty, value);
			get => (float)GetValue(ElevationProperty);
		}

		/// <summary>
		/// Each card gets its own template, which makes a CMFCardViewFrame for the inner container.
		/// </summary>
		ControlTemplate cardViewTemplate = new ControlTemplate(typeof(CMFCardViewFrame));

		public CMFCardView()
		{
			// The license check runs before any of the visual tree is built.
			LicenseVerifier.VerifyCMFLicensed();
			InitializeComponent();
		}

		/// <summary>
		/// Also sets Command to an internal command that raises Tapped; it ignores its parameter.
		/// </summary>
		public void InitializeComponent()
		{
			ContentView container = new ContentView { ControlTemplate = cardViewTemplate };
			IsClippedToBounds = false;
			Padding = 0;

			if (Device.RuntimePlatform == Device.UWP)
			{
				AbsoluteLayout layout = new AbsoluteLayout()
				{
					IsClippedToBounds = false,
				};

				// The shadow view binds to the card's Elevation, so it alone takes the card as context.
				CMFCardViewShadowView cardViewShadowView = new CMFCardViewShadowView()
				{
					IsClippedToBounds = false,
					BindingContext = this
				};

				layout.Children.Add(cardViewShadowView, new Rectangle(0, 0, 1, 1), AbsoluteLayoutFlags.All);
				layout.Children.Add(container, new Rectangle(0, 0, 1, 1), AbsoluteLayoutFlags.All);
				Content = layout;
			}
			else
			{
				Content = container;
			}
			Content.BindingContext = BindingContext;

			Command = new Command(() => OnTapped(Content, new TappedEventArgs(BindingContext)));

			if (!XamEffectsHelper.PlatformSupportsXamEffects)
			{
				TapGestureRecognizer tapGestureRecognizer = new TapGestureRecognizer();
				tapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandProperty, new Binding(nameof(Command), source: this));
				GestureRecognizers.Add(tapGestureRecognizer);
			}
		}

		/// <summary>
		/// Content's context is set to the card's own context after every change, so the presented
		/// CardViewContent resolves against it. The template binds to the card through TemplateBinding.
		/// </summary>
		protected override void OnBindingContextChanged()
		{
			base.OnBindingContextChanged();
			// Content is set in the constructor, so the inner tree always gets the card's new
			// context here.
			Content.BindingContext = BindingContext;
		}
	}
}
