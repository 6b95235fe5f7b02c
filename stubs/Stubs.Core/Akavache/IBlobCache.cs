// Stands in for Akavache.IBlobCache (Akavache), which is not served here; Task-based, with only what the own
// Seldetro.Core.Helpers.CacheHelper calls.
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Akavache
{
    public interface IBlobCache
    {
        /// <exception cref="KeyNotFoundException">Nothing is stored under the key.</exception>
        Task<T> GetObject<T>(string key);

        Task InsertObject<T>(string key, T value);

        Task InvalidateAll();
    }
}
