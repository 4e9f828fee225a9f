#pragma warning disable 1591

namespace Ixlevan.CMF.Accessibility {
    
    
    /// <summary>
    /// Wrapper class for XML files inside the Android application package (APK) resources.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "12.3.0.26")]
    public partial class Resource {
        
        
        /// <summary>
        /// Wrapper for the application resources.
        /// </summary>
        public partial class Style {
            
            private Style() {
            }
        }
    }
}
#pragma warning restore 1591
