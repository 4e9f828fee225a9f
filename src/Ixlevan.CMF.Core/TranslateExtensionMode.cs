/*
 * Sets whether a translation follows current-culture changes or is resolved only once.
 */
namespace Ixlevan.CMF.Core
{
    public enum TranslateExtensionMode
    {
        UpdateWhenCurrentCultureChanges,
        OneTime
    }
}
