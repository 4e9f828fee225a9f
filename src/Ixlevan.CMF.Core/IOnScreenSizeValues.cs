namespace Ixlevan.CMF.Core
{
    /// <summary>
    /// Interface for the approach of using returning the relevant property for the current
    /// screen size screen, so it is always easy to access the correct value
    /// </summary>
    internal interface IOnScreenSizeValues<T>
    {
        /// <summary>
        /// One value per ScreenSize member, plus Default.
        /// </summary>
        T Large { get; }
        T Medium { get; }
        T Small { get; }
        T ExtraSmall { get; }
        T Default { get; }
    }
}
