using System;
using System.Dynamic;
using System.Globalization;
using Xamarin.Forms;

namespace Ixlevan.CMF.Core
{
    /// <summary>
    /// This provides basic RTL (Right To Left) behaviour support 
    /// to Ixlevan.CMF which is not supported by Xamarin's Forms OOTB
    /// solution
    /// </summary>
    public interface ILayoutDirectionService
    {
        /// <summary>
        /// Raised when LayoutDirection changes, including after SimulateLayoutDirectionChange.
        /// </summary>
        event EventHandler LayoutDirectionChanged;
        /// <summary>
        /// The direction in effect, which may differ from DeviceNativeDirection after a simulated
        /// change.
        /// </summary>
        LayoutDirection LayoutDirection { get; }
        /// <summary>
        /// The direction the device itself uses, unaffected by simulation.
        /// </summary>
        LayoutDirection DeviceNativeDirection { get; }

        /// <summary>
        /// This is mostly to support unit testing but can also be enabled
        /// in the application. Be careful though as this will not always
        /// react as if you change the device LayoutDirection or culture.
        /// </summary>
        /// <param name="direction"></param>
        void SimulateLayoutDirectionChange(LayoutDirection direction);

        /// <summary>
        /// Returns a suitable layout direction from the supplied culture information
        /// </summary>
        LayoutDirection ReadCultureLayoutDirection(CultureInfo ci);
    }
}
