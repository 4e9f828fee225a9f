namespace Ixlevan.CMF.Core
{
    /// <summary>
    /// Brightness management support for view models.
    /// </summary>
    public interface IBrightnessServiceViewModel
    {
        /// <summary>
        /// Gets the default brightness setting (as per user settings)
        /// </summary>
        void SetDefaultBrightness();

        /// <summary>
        /// Sets the brightness.  Value should be between 0.0f and 1.0f,
        /// else you will end up with the maximum or minimum brightness supported
        /// </summary>
        /// <param name="factor">The factor.</param>
        void SetBrightness(float factor);

        /// <summary>
        /// Resets to the default or user set brightness
        /// </summary>
        void ResetBrightness();
    }
}
