/*
 * Screen size classes, declared from smallest to largest with implicit values 0 to 3.
 */
namespace Ixlevan.CMF.Core
{
    public enum ScreenSize {
      ExtraSmall
    , Small
    , Medium
    , Large
    }
}
