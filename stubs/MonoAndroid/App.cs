// Stand-in for Mono.Android: Android.App.Application (the running app's context) and
// Android.App.Activity.
namespace Android.App
{
    public partial class Application : Android.Content.Context
    {
        private static readonly Application Current = new Application();

        /// <summary>
        /// The application's context.
        /// </summary>
        public static Android.Content.Context Context => Current;
    }

    public partial class Activity : Android.Content.Context
    {
    }
}
