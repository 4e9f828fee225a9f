/*
 * Hides the soft keyboard for the current activity's focused window and, by default, clears focus
 * from the window's decor view. It returns early when there is no input method manager or no
 * activity.
 */
namespace Ixlevan.CMF.Core.Platforms.Android
{
  using global::Android.App;
  using global::Android.Views.InputMethods;
  using Xamarin.Essentials;
  public class KeyboardService : IKeyboardService
  {
    public void HideKeyboard(bool clearFocus = true)
    {
      var imm = global::Android.App.Application.Context.GetSystemService(Application.InputMethodService) as InputMethodManager;
      if (imm == null)
        return;

      var activity = Xamarin.Essentials.Platform.CurrentActivity;
      if (activity == null)
        return;

      var windowToken = activity.CurrentFocus?.WindowToken;
      imm.HideSoftInputFromWindow(windowToken, HideSoftInputFlags.None);
      if (clearFocus)
        activity.Window.DecorView.ClearFocus();
    }
  }
}
