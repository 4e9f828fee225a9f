using Xamarin.Forms;

namespace Ixlevan.CMF.Core
{
	public class CMFCardViewShadowView : ContentView
	{
		public static BindableProperty CustomElevationProperty = BindableProperty.Create(nameof(CustomElevation), typeof(float), typeof(CMFCardViewShadowView), 4.0f);

		public float CustomElevation
		{
			set => SetValue(CustomElevationProperty, value);
			get => (float)GetValue(CustomElevationProperty);
		}

		public CMFCardViewShadowView()
		{
			IsClippedToBounds = false;
			// This binds to its context, which the card sets to itself, so it follows
			// the card's Elevation.
			SetBinding(CustomElevationProperty, new Binding("Elevation"));
		}
	}
}
