/*
 * Light or dark status bar text, as taken by IStatusBarService.
 */
namespace Ixlevan.CMF.Core
{
    public enum StatusBarTextColor
    {
        LightText,
        DarkText
    }
}
