// Stand-in for the Xamarin.Forms Android platform: PlatformEffect, an effect on a rendered element,
// its Container the renderer and its Control the renderer's native control (null if none).
using AView = Android.Views.View;
using AViewGroup = Android.Views.ViewGroup;

namespace Xamarin.Forms.Platform.Android
{
    public abstract partial class PlatformEffect : PlatformEffect<AViewGroup, AView>
    {
    }
}
