/*
 * Gives access to the ICultureService instance through a single Service property.
 */
namespace Ixlevan.CMF.Core
{
    public interface ICultureServiceLocator
    {
        ICultureService Service { get; }

    } // interface ICultureServiceLocator
}
