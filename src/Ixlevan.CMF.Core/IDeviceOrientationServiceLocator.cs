/*
 * Gives access to the IDeviceOrientation service through one Service property.
 */
namespace Ixlevan.CMF.Core
{
    public interface IDeviceOrientationServiceLocator
    {
        IDeviceOrientation Service { get; }

    }
}
