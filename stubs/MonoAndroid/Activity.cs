// Stand-in for Mono.Android: the rest of Android.App.Activity that part 008 calls: its window and
// the view that has the focus in it.
using Android.Views;

namespace Android.App
{
    public partial class Activity
    {
        private Window window;

        public Window Window => this.window ??= new Window(this);

        /// <summary>
        /// The view of this activity's window that has the focus, or null.
        /// </summary>
        public View CurrentFocus => this.Window.CurrentFocus;
    }
}
