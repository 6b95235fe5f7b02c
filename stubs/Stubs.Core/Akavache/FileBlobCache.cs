// Stands in for Akavache's persistent (SQLite) blob cache: one JSON file per key under <BlobCache.DataFolder>/<name>/.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace Akavache
{
    public class FileBlobCache : IBlobCache
    {
        private readonly object _lock = new object();

        public FileBlobCache(string name)
        {
            Name = name;
        }

        public string Name { get; }

        public string Folder => Path.Combine(BlobCache.DataFolder, Name);

        public Task<T> GetObject<T>(string key)
        {
            string json;
            lock (_lock)
            {
                var path = GetPath(key);
                if (!File.Exists(path))
                {
                    return Task.FromException<T>(new KeyNotFoundException($"The given key '{key}' was not present in the cache."));
                }

                json = File.ReadAllText(path);
            }

            return Task.FromResult(JsonConvert.DeserializeObject<T>(json));
        }

        /// <summary>
        /// Unlike Akavache, whose InsertObject takes an optional absolute expiration, this stub
        /// keeps no expiration, so an entry lasts until InvalidateAll deletes the folder.
        /// </summary>
        public Task InsertObject<T>(string key, T value)
        {
            var json = JsonConvert.SerializeObject(value);
            lock (_lock)
            {
                Directory.CreateDirectory(Folder);
                File.WriteAllText(GetPath(key), json);
            }

            return Task.CompletedTask;
        }

        public Task InvalidateAll()
        {
            lock (_lock)
            {
                if (Directory.Exists(Folder))
                {
                    Directory.Delete(Folder, true);
                }
            }

            return Task.CompletedTask;
        }

        private string GetPath(string key)
        {
            return Path.Combine(Folder, Uri.EscapeDataString(key) + ".json");
        }
    }
}
