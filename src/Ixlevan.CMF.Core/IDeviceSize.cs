/*
 * Contract exposing the screen width and height as read-only integers.
 */
namespace Ixlevan.CMF.Core
{
    public interface IDeviceSize
    {
        int ScreenWidth {
            get;
        }

        int ScreenHeight {
            get;
        }
    }
}
