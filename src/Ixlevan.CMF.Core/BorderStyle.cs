/*
 * Border styles a control can draw, from no border to a rounded rectangle.
 */
namespace Ixlevan.CMF.Core
{
    public enum BorderStyle
    {
        Default = 0,
        None = 1,
        BottomLine = 2,
        Rect = 3,
        RoundRect = 4,
    }
}
