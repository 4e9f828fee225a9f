/*
 * Gives access to the ILayoutDirectionService through one Service property.
 */
namespace Ixlevan.CMF.Core
{
    public interface ILayoutDirectionServiceLocator
    {
        ILayoutDirectionService Service { get; }

    }
}
