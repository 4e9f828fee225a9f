namespace Ixlevan.CMF.Core
{
    /// <summary>
    /// Interface to ensure the display is always on / running
    /// useful for iOS at least when you don't want the display turning off
    /// </summary>
    public interface IDisplayRequest
    {
        /// <summary>
        /// Pair each ActivateDisplay with ReleaseDisplay so the display may turn off again.
        /// </summary>
        void ActivateDisplay();
        void ReleaseDisplay();
    }

}
