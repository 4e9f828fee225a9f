/*
 * Decides when the locale cache may be refreshed by keeping one last-updated time in
 * Xamarin.Essentials preferences. CanUpdateCache compares that time plus the configured interval
 * with the injected clock. SetCacheUpdated stamps the time after a refresh, and
 * ClearCacheUpdatedTime resets it so the next check passes.
 */
using Ixlevan.CMF.Locale.Abstractions;
using System;
using Ardalis.GuardClauses;
using Xamarin.Essentials.Interfaces;

namespace Ixlevan.CMF.Locale.Managers
{
    public class CacheUpdateManager : LocaleBase, ICacheUpdateManager
    {
        private const string localeCacheKey = ("Ixlevan.CMF.Locale" + ".Cache" + ".LocaleCacheLastUpdated");
        private static readonly DateTime lastUpdatedTimeDefault = DateTime.MinValue;

        private readonly IDateTime dateTime;
        private readonly IPreferences preferences;
        private readonly ILocaleServiceConfigurationService localeServiceConfigurationService;

        /// <summary>
        /// Read and written straight through preferences on every access, so the value survives app
        /// restarts; a missing entry reads as DateTime.MinValue.
        /// </summary>
        private DateTime cacheLastUpdatedTime 
        {
            get
            {
                return this.preferences.Get(localeCacheKey, lastUpdatedTimeDefault);
            }
            set
            {
                preferences.Set(localeCacheKey, value);
            }
        }

        public CacheUpdateManager(IDateTime dateTime, ILocaleLogger localeLogger, IPreferences preferences, ILocaleServiceConfigurationService localeServiceConfigurationService) : base(localeLogger)
        {
            this.dateTime = Guard.Against.Null(dateTime, nameof(dateTime));
            this.preferences = Guard.Against.Null(preferences, nameof(preferences));
            this.localeServiceConfigurationService = Guard.Against.Null(localeServiceConfigurationService, nameof(localeServiceConfigurationService));
        }

        private ILocaleServiceConfiguration GetCurrentConfiguration()
        {
            // With no configuration set, a fresh default is used, which gives a 24 hour interval.
            return localeServiceConfigurationService.Configuration ?? new Models.LocaleServiceConfiguration();
        }

        public bool CanUpdateCache()
        {
            var config = GetCurrentConfiguration();
            // The comparison is strictly later: stamped at 10:00 UTC with 24 hours, this is false
            // at 10:00 the next day and true just after.
            return this.cacheLastUpdatedTime.Add(config.UpdateInterval) < dateTime.UtcNow;
        }

        public void SetCacheUpdated()
        {
            this.cacheLastUpdatedTime = dateTime.UtcNow;    
        }

        public void ClearCacheUpdatedTime()
        {
            this.cacheLastUpdatedTime = DateTime.MinValue;
        }
    }
}
