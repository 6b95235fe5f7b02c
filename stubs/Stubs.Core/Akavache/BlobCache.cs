// Stands in for Akavache.BlobCache (Akavache), which is not served here. The persistent caches keep each object as
// JSON in a file of its own under <DataFolder>/<cache name>/; InMemory keeps the JSON in memory.
using System;
using System.IO;

namespace Akavache
{
    public static class BlobCache
    {
        public const string DataFolderVariable = "SELDETRO_DATA";

        private static string _dataFolder;

        public static string ApplicationName { get; set; } = "Seldetro";

        /// <summary>
        /// Folder that holds the cache folders: set here, else the SELDETRO_DATA environment variable, else
        /// LocalApplicationData/ApplicationName.
        /// </summary>
        public static string DataFolder
        {
            get
            {
                if (!string.IsNullOrEmpty(_dataFolder))
                {
                    return _dataFolder;
                }

                var fromEnvironment = Environment.GetEnvironmentVariable(DataFolderVariable);
                if (!string.IsNullOrEmpty(fromEnvironment))
                {
                    return fromEnvironment;
                }

                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), ApplicationName);
            }
            set => _dataFolder = value;
        }

        public static IBlobCache UserAccount { get; } = new FileBlobCache("UserAccount");

        public static IBlobCache LocalMachine { get; } = new FileBlobCache("LocalMachine");

        /// <summary>Unlike Akavache's, this one is not encrypted.</summary>
        public static IBlobCache Secure { get; } = new FileBlobCache("Secure");

        public static IBlobCache InMemory { get; } = new InMemoryBlobCache();
    }
}
