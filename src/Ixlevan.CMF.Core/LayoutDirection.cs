namespace Ixlevan.CMF.Core
{
    /// <summary>
    /// The direction a layout runs in, as ILayoutDirectionService reports it and IMirror applies
    /// it.
    /// </summary>
    public enum LayoutDirection
    {
        LeftToRight = 0,
        RightToLeft = 1,
    }
}
