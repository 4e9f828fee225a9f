/*
 * Declares an internal, sealed, empty marker attribute in the Microsoft.CodeAnalysis namespace,
 * with warnings suppressed for the whole file.
 */
#pragma warning disable

namespace Microsoft.CodeAnalysis
{
    /// <summary>
    /// It fits nearly every target, is allowed once per element, and is not inherited.
    /// </summary>
    [System.AttributeUsage(System.AttributeTargets.Class | System.AttributeTargets.Struct | System.AttributeTargets.Enum | System.AttributeTargets.Constructor | System.AttributeTargets.Method | System.AttributeTargets.Property | System.AttributeTargets.Field | System.AttributeTargets.Event | System.AttributeTargets.Interface | System.AttributeTargets.Delegate | System.AttributeTargets.Parameter | System.AttributeTargets.ReturnValue | System.AttributeTargets.GenericParameter, AllowMultiple = false, Inherited = false)]
    internal sealed class EmbeddedAttribute : System.Attribute
    {
    }
}
