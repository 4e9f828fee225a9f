// Stand-in for Mono.Android: Android.Runtime.ResourceIdManager. On a device it rewrites a library's
// resource ids to the app's; here the ids of the Resource designer files are the app's own, so
// there is nothing to rewrite.
namespace Android.Runtime
{
    public static class ResourceIdManager
    {
        public static void UpdateIdValues()
        {
        }
    }
}
