/*
 * Writes analytics views, events and headers to the debug output, one line per call, instead of
 * sending them anywhere.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Seldetro.Core.IProviders;
using Seldetro.Core.Models.System;

namespace Seldetro.Droid.Provaiders
{
    /// <summary>
    /// Stands in for Firebase analytics: what would be sent is only logged.
    /// </summary>
    public class FirebaseAnalyticProvider : IFirebaseAnalyticProvider
    {
        public void TrackView(string viewName)
        {
            Debug.WriteLine($"Analytics view: {viewName}");
        }

        public void TrackEvent(string action, string data = "")
        {
            // Uses the action as both category and action; for example, TrackEvent("Login") logs
            // Login / Login / with an empty label.
            TrackEvent(action, action, data);
        }

        public void TrackEvent(string category, string action, string label)
        {
            Debug.WriteLine($"Analytics event: {category} / {action} / {label}");
        }

        public void SetHeaders(List<AnalyticHeader> headers)
        {
            // Null headers are skipped; an empty list still logs the prefix with nothing after it.
            if (headers == null)
            {
                return;
            }

            Debug.WriteLine("Analytics headers: " + string.Join(", ", headers.Select(header => $"{header.Name} = {header.Value}")));
        }
    }
}
