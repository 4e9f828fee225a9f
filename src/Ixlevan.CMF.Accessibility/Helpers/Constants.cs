namespace Ixlevan.CMF.Accessibility.Helpers
{
    /// <summary>
    /// Values shared by the accessible pages.
    /// </summary>
    public static class Constants
    {
        /// <summary>
        /// Native id of the first view in a page's keyboard focus order; the next views follow on.
        /// It stays clear of the id 999 the master-detail drawer is given.
        /// </summary>
        public const int BaseViewId = 1000;
    }
}
