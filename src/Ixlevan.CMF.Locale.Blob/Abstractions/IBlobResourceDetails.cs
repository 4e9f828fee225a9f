/*
 * Result of a blob lookup: whether a matching blob exists and its stored name.
 */
namespace Ixlevan.CMF.Locale.Blob.Abstractions
{
    public interface IBlobResourceDetails
    {
        bool Exists { get; }
        string ResourceName { get; }
    }
}
