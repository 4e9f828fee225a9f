/*
 * Lets a caller choose which provider acts as the preferred translation resource provider.
 */
namespace Ixlevan.CMF.Locale.Abstractions
{
    internal interface ISetTranslationProvider
    {
        void SetPreferredResourceProvider(ITranslationResourceProvider translationResourceProvider);
    }
}
