using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Akavache;
using Seldetro.Core.Enums;

namespace Seldetro.Core.Helpers
{
    /// <summary>
    /// Reads and writes the app's cached objects in the Akavache blob cache that the CacheType names.
    /// </summary>
    public static class CacheHelper
    {
        /// <summary>
        /// Returns the cached object, or for a missing entry the fallback's value (stored too when tryGetfromApi
        /// is set), or defaultValue when no fallback is given.
        /// </summary>
        public static async Task<T> GetObject<T>(string key, Func<T> fallback = null, CacheType userType = CacheType.UserAccount,
            bool tryGetfromApi = false, T defaultValue = default)
        {
            var cache = GetCache(userType);
            try
            {
                return await cache.GetObject<T>(key).ConfigureAwait(false);
            }
            catch (KeyNotFoundException)
            {
                if (fallback == null)
                {
                    return defaultValue;
                }

                var value = fallback();
                if (tryGetfromApi)
                {
                    await cache.InsertObject(key, value).ConfigureAwait(false);
                }

                return value;
            }
        }

        /// <summary>
        /// tryGetfromApi has no meaning on a write; it is there so writes take the same arguments as reads.
        /// </summary>
        public static Task InsertObject<T>(string key, T value, CacheType userType = CacheType.UserAccount, bool tryGetfromApi = false)
        {
            return GetCache(userType).InsertObject(key, value);
        }

        /// <summary>
        /// Clears every cache but the secure one, so the credentials and the logged-in flag stay.
        /// </summary>
        public static async Task ClearCache()
        {
            await BlobCache.UserAccount.InvalidateAll().ConfigureAwait(false);
            await BlobCache.LocalMachine.InvalidateAll().ConfigureAwait(false);
            await BlobCache.InMemory.InvalidateAll().ConfigureAwait(false);
        }

        private static IBlobCache GetCache(CacheType userType)
        {
            switch (userType)
            {
                case CacheType.LocalMachine:
                    return BlobCache.LocalMachine;
                case CacheType.Secure:
                    return BlobCache.Secure;
                case CacheType.Memory:
                    return BlobCache.InMemory;
                default:
                    return BlobCache.UserAccount;
            }
        }
    }
}
