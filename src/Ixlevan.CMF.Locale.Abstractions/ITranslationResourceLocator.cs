/*
 * Returns the preferred translation resource provider and the fallback one, each through its own
 * method.
 */
namespace Ixlevan.CMF.Locale.Abstractions
{
    public interface ITranslationResourceLocator
    {
        ITranslationResourceProvider GetPreferedResourceProvider();

        ITranslationResourceProvider GetFallbackResourceProvider();
    }
}
