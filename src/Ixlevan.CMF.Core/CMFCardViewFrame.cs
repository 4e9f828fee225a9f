/*
 * Draws the card's visible frame as a control template: white, shadowed, unclipped, with no
 * padding or corner radius. Its ContentPresenter shows the card's CardViewContent.
 */
using Ixlevan.CMF.Core.Shared.Helpers;
using Xamarin.Forms;

namespace Ixlevan.CMF.Core
{
	public class CMFCardViewFrame : Frame
	{
		public static BindableProperty CustomElevationProperty = BindableProperty.Create(nameof(CustomElevation), typeof(float), typeof(CMFCardViewFrame), 4.0f);

		public float CustomElevation
		{
			set => SetValue(CustomElevationProperty, value);
			get => (float)GetValue(CustomElevationProperty);
		}

		public CMFCardViewFrame()
		{
			IsClippedToBounds = false;
			HasShadow = true;
			BackgroundColor = Color.White;
			Padding = 0;
			CornerRadius = 0;
			BorderColor = Color.Default;
			// The template's parent is the inner ContentView. On UWP that view sits in an
			// AbsoluteLayout, so the card is two levels up instead of one.
			string parent = Device.RuntimePlatform == Device.UWP ? "Parent.Parent" : "Parent";

			SetBinding(CustomElevationProperty, new TemplateBinding(parent + ".Elevation"));

			var pressOverlay = new ContentPresenter { BackgroundColor = Color.White, IsClippedToBounds = false };

			if (XamEffectsHelper.PlatformSupportsXamEffects)
			{
				// When the touch effect is used, a tap runs the card's Command and passes the
				// card's BindingContext as the parameter. The overlay also gets a translucent
				// press colour.
				pressOverlay.SetBinding(XamEffects.Commands.TapProperty, new TemplateBinding(parent + ".Command"));
				pressOverlay.SetBinding(XamEffects.Commands.TapParameterProperty, new TemplateBinding(parent + ".BindingContext"));
				XamEffects.TouchEffect.SetColor(pressOverlay, Color.FromHex("#1F000000"));
			}

			pressOverlay.SetBinding(ContentPresenter.ContentProperty, new TemplateBinding(parent + ".CardViewContent"));
			Content = pressOverlay;
		}
	}
}
