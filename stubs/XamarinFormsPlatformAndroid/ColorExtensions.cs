// Stand-in for the Xamarin.Forms Android platform: ColorExtensions.ToAndroid, a Forms colour as an
// Android colour (Color.Default, all of whose parts are -1, gives transparent black).
using System;
using AColor = Android.Graphics.Color;

namespace Xamarin.Forms.Platform.Android
{
    public static partial class ColorExtensions
    {
        public static AColor ToAndroid(this Color self) =>
            new AColor(ToByte(self.R), ToByte(self.G), ToByte(self.B), ToByte(self.A));

        private static int ToByte(double component) => (int)Math.Round(Math.Max(0, component) * 255);
    }
}
