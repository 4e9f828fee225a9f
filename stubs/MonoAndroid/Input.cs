// Stand-in for Mono.Android: Android.Views' key events and focus enums.
namespace Android.Views
{
    public enum Keycode
    {
        Enter = 66,
    }

    public enum KeyEventActions
    {
        Up = 1,
    }

    public partial class KeyEvent : Java.Lang.Object
    {
        /// <summary>
        /// Keeps neither argument, unlike Android's KeyEvent.
        /// </summary>
        public KeyEvent(KeyEventActions action, Keycode code)
        {
        }
    }

    public enum ViewFocusability
    {
        NotFocusable = 0,
        Focusable = 1,
    }

    public enum FocusSearchDirection
    {
    }
}
