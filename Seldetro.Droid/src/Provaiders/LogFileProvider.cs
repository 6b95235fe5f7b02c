/*
 * Appends one timestamped line per call to a log file in the local application data folder. Each
 * public method passes a level word, a tag and a text to one shared writer, and every write goes
 * through one lock held by this instance.
 */
using System;
using System.IO;
using Seldetro.Core.Enums;
using Seldetro.Core.IProviders;

namespace Seldetro.Droid.Provaiders
{
    /// <summary>
    /// Appends one line per message to the log file in the app's data folder.
    /// </summary>
    public class LogFileProvider : ILogFileProvider
    {
        private const string LogFileName = "Seldetro.log";

        private readonly object _lock = new object();

        public VerbosityLevel MinVerbosityLevel { get; set; }

        private static string LogFilePath => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), LogFileName);

        public void Info(string tag, string text)
        {
            WriteLine("INFO", tag, text);
        }

        public void Warn(string tag, string text)
        {
            WriteLine("WARN", tag, text);
        }

        public void Error(string tag, string text)
        {
            WriteLine("ERROR", tag, text);
        }

        /// <summary>
        /// The key takes the tag's place and the value the text's place, under the DEVICE level.
        /// </summary>
        public void SetDeviceString(string key, string val)
        {
            WriteLine("DEVICE", key, val);
        }

        private void WriteLine(string level, string tag, string text)
        {
            // Warn("Wand", "low") yields "<time to the millisecond> WARN [Wand] low" plus a
            // newline.
            var line = $"{DateTime.Now:yyyy-MM-dd HH:mm:ss.fff} {level} [{tag}] {text}{Environment.NewLine}";
            lock (_lock)
            {
                try
                {
                    // The folder is created if missing before the append.
                    Directory.CreateDirectory(Path.GetDirectoryName(LogFilePath));
                    File.AppendAllText(LogFilePath, line);
                }
                catch (IOException)
                {
                    // A log line that cannot be written is dropped; logging must never break the app.
                }
            }
        }
    }
}
