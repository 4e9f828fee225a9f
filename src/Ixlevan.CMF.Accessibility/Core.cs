/*
 * Exposes an Init method whose body is empty, so calling it does nothing.
 */
namespace Ixlevan.CMF.Accessibility
{
    public static class Core
    {
        public static void Init()
        {
        }
    }
}
