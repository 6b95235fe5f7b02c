// Stands in for Akavache.InMemoryBlobCache (Akavache): objects are kept as JSON in memory, so a read returns a copy.
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace Akavache
{
    public class InMemoryBlobCache : IBlobCache
    {
        private readonly ConcurrentDictionary<string, string> _entries = new ConcurrentDictionary<string, string>();

        /// <summary>
        /// Returns a Task that is already completed or faulted, whereas Akavache's GetObject
        /// returns an IObservable.
        /// </summary>
        public Task<T> GetObject<T>(string key)
        {
            if (!_entries.TryGetValue(key, out var json))
            {
                return Task.FromException<T>(new KeyNotFoundException($"The given key '{key}' was not present in the cache."));
            }

            return Task.FromResult(JsonConvert.DeserializeObject<T>(json));
        }

        public Task InsertObject<T>(string key, T value)
        {
            _entries[key] = JsonConvert.SerializeObject(value);
            return Task.CompletedTask;
        }

        public Task InvalidateAll()
        {
            _entries.Clear();
            return Task.CompletedTask;
        }
    }
}
