/*
 * Declares an empty, internal, sealed marker attribute type.
 */
namespace Microsoft.CodeAnalysis
{
    internal sealed class EmbeddedAttribute : System.Attribute
    {
    }
}
