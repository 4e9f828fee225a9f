/*
 * Gates cache refreshes: it checks whether an update may run, records an update, or clears the
 * recorded update time.
 */
namespace Ixlevan.CMF.Locale.Abstractions
{
    public interface ICacheUpdateManager
    {
        bool CanUpdateCache();
        void SetCacheUpdated();
        void ClearCacheUpdatedTime();
    }
}
