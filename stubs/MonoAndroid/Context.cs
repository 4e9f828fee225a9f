// Stand-in for Mono.Android: Android.Content.Context, a plain device context.
namespace Android.Content
{
    public partial class Context : Java.Lang.Object
    {
    }
}
