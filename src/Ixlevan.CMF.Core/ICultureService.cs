using System.Globalization;

namespace Ixlevan.CMF.Core
{
    /// <summary>
    /// Culture service.
    /// Not to be confused with Globalization and LocalizationSyncHelper - which executes the localization
    /// </summary>
    public interface ICultureService
    {

        /// <summary>
        /// Occurs when [current culture changed].
        /// </summary>
        event CultureChangedEventHandler CurrentCultureChanged;

        /// <summary>
        /// Gets the current culture.
        /// </summary>
        /// <value>The current culture.</value>
        CultureInfo CurrentCulture { get; }

        /// <summary>
        /// Simulates the culture change.
        /// </summary>
        /// <param name="ci">The ci.</param>
        void SimulateCultureChange(CultureInfo ci);

    } // interface ICultureService
}
