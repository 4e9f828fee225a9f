namespace Ixlevan.CMF.Core
{
    /// <summary>
    /// Possible screen orientations
    /// </summary>
    public enum DeviceOrientations
    {
        /// <summary>
        /// Initial or unset state
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// Portrait orientation
        /// </summary>
        Portrait = 1,

        /// <summary>
        /// Landscape orientation
        /// </summary>
        Landscape = 2,
    }
}
