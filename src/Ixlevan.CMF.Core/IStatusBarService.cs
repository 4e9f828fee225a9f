/*
 * Contract for setting the status bar's background and text colour, and for showing or hiding the
 * bar.
 */
using Xamarin.Forms;

namespace Ixlevan.CMF.Core
{
    public interface IStatusBarService
    {
        void SetStatusBarBackgroundColor(Color color, bool changeIfDarkTextUnsupported = true);
        void SetStatusBarTextColor(StatusBarTextColor statusBarTextColor);
        void ShowHideStatusBar(bool shouldShow);
    }
}
