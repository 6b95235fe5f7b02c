/*
 * Writes log lines to the debug output, each with a one-letter level of I, W or E followed by the
 * tag and the text. Tags can be muted at runtime through AddTagFilter and RemoveTagFilter. Because
 * callers on any thread share the filter set, every read and write of it takes a lock on the set.
 */
using System.Collections.Generic;
using System.Diagnostics;
using Seldetro.Core.Enums;
using Seldetro.Core.IProviders;

namespace Seldetro.Droid.Provaiders
{
    /// <summary>
    /// Stands in for the Bugfender remote log: lines go to the debug output instead. Messages whose
    /// tag is in the filter list are left out.
    /// </summary>
    public class BugfenderProvider : IBugfenderProvider
    {
        /// <summary>
        /// Holds the muted tags. Adding a tag twice is harmless, and matching is case sensitive, so
        /// Net and net are different tags.
        /// </summary>
        private readonly HashSet<string> _tagFilters = new HashSet<string>();

        public VerbosityLevel MinVerbosityLevel { get; set; }

        public void AddTagFilter(string filter)
        {
            lock (_tagFilters)
            {
                _tagFilters.Add(filter);
            }
        }

        public void RemoveTagFilter(string filter)
        {
            lock (_tagFilters)
            {
                _tagFilters.Remove(filter);
            }
        }

        public void Info(string tag, string text)
        {
            Log("I", tag, text);
        }

        public void Warn(string tag, string text)
        {
            Log("W", tag, text);
        }

        public void Error(string tag, string text)
        {
            Log("E", tag, text);
        }

        public void SetDeviceString(string key, string val)
        {
            // Device values are written on every call and ignore the tag filter.
            Debug.WriteLine($"Bugfender device {key} = {val}");
        }

        private void Log(string level, string tag, string text)
        {
            lock (_tagFilters)
            {
                // Only the lookup runs under the lock; the line is written after the lock is
                // released, so slow output does not hold up filter changes.
                if (_tagFilters.Contains(tag))
                {
                    return;
                }
            }

            Debug.WriteLine($"Bugfender {level}/{tag}: {text}");
        }
    }
}
