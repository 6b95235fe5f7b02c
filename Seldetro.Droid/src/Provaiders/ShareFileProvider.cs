/*
 * Stores streams as files under the local application data folder and reads them back by name.
 * Save rewinds the stream and copies it into a newly created file, and returns false after logging
 * any failure. GetFileStreem opens the same path. The open and share calls only write that path to
 * the log under one tag.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Seldetro.Core.Infra;
using Seldetro.Core.Interfaces;
using Seldetro.Core.IProviders;

namespace Seldetro.Droid.Provaiders
{
    /// <summary>
    /// Keeps the files in the app's data folder. Sharing hands a file to apps outside this one, so
    /// it is only logged.
    /// </summary>
    public class ShareFileProvider : IShareFileProvider
    {
        private const string LogTag = "SHARE";

        private static string DataFolder => Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);

        public async Task<bool> Save(string filename, MemoryStream stream)
        {
            try
            {
                // Creating the folder does nothing when it already exists, and it gives
                // File.Create below a parent folder.
                Directory.CreateDirectory(DataFolder);
                using (var file = File.Create(GetFilePath(filename)))
                {
                    // A stream that was just written to sits at its end and would copy nothing, so
                    // it is rewound first.
                    stream.Position = 0;
                    await stream.CopyToAsync(file);
                }

                return true;
            }
            catch (Exception e)
            {
                AppServices.GetIocDependcy<ILogService>().HandleException(e);
                return false;
            }
        }

        /// <summary>
        /// Null when no file of that name was saved.
        /// </summary>
        public Task<Stream> GetFileStreem(string fileName)
        {
            var filePath = GetFilePath(fileName);
            // The caller owns the returned stream and must dispose it.
            Stream stream = File.Exists(filePath) ? File.OpenRead(filePath) : null;
            return Task.FromResult(stream);
        }

        public void OpenAppChooser(string fileName, string title)
        {
            AppServices.GetIocDependcy<ILogService>().Info(LogTag, $"{title}: open {GetFilePath(fileName)}");
        }

        public void ShareFile(string fileName, string title)
        {
            AppServices.GetIocDependcy<ILogService>().Info(LogTag, $"{title}: share {GetFilePath(fileName)}");
        }

        private static string GetFilePath(string fileName)
        {
            // fileName is combined as given, so a rooted name replaces the folder part.
            return Path.Combine(DataFolder, fileName);
        }
    }
}
