/*
 * Records analytics calls as readable text in a small in-memory rolling log instead of sending
 * them anywhere, and AnalyticOutput exposes that text for display. Each tracking method cleans its
 * inputs and formats them into a multi-line entry. AddAnalytic then adds a timestamp and the name
 * of the calling method and appends the entry. Every read and write of the log locks the list, so
 * calls from different threads do not interleave.
 */
using System.Collections.Generic;
using Seldetro.Core.Helpers;
using Seldetro.Core.Interfaces;
using Seldetro.Core.IProviders;
using System.Linq;
using Seldetro.Core.Infra;
using Seldetro.Core.Infra.ExtensionMethods;
using System;
using Seldetro.Core.Models.System;
using System.Diagnostics;
using System.Text;
using System.Globalization;

namespace Seldetro.Core.Providers
{
    /// <summary>
    /// This class has been created to generate Analytic Presenter for Debug purpose.
    /// It shows analytics on Analytics Presenter page under Dev environment.
    /// </summary>
	public class DevEnvAnalyticProvider : IDevEnvAnalyticProvider
    {
        /// <summary>
        /// Holds at most 31 entries, oldest first. Once the count exceeds 30, each add first drops
        /// the oldest entry.
        /// </summary>
        List<string> _analytics = new List<string>();
        public string AnalyticOutput
        {
            get
            {
                lock (_analytics)
                {
                    // Returns a snapshot joined under the lock, so a concurrent add cannot change
                    // the list during the join.
                    return string.Join("\n", _analytics);
                }
            }
        }

        #region IAnalytic implementation

        public void TrackEvent(string action, string data = "")
        {
            // The single action also serves as the category, and data becomes the label.
            TrackEvent(action, action, data);
        }

        public void TrackEvent(string category, string action, string label)
        {
            category = TextHelper.ClearText(category);
            action = TextHelper.ClearText(action);
            label = TextHelper.ClearText(label);

            AddAnalytic("Category = '" + category + "'" + "\nAction = '" + action + "'" + "\nLabel = '" + label + "'");
        }

        public void SetHeaders(List<AnalyticHeader> headers)
        {
            // Null or empty header lists add no entry at all.
            if (!headers.IsNullOrEmpty())
            {
                var result = new StringBuilder("Analytic Headers changed: ");
                headers.ForEach(h =>
               {
                   result.Append("\n" + h.Name + " = '" + h.Value + "'");
               });
                AddAnalytic(result.ToString());
            }
        }

        public void TrackView(string viewName)
        {
            viewName = TextHelper.ClearText(viewName);
            AddAnalytic("ViewName = '" + viewName + "'");
        }

        /// <summary>
        /// The latest analytics are kept in memory and shown on the Analytics Presenter view.
        /// </summary>
        void AddAnalytic(string analytic)
        {
            // Frame 1 is the method that called AddAnalytic, such as TrackView or SetHeaders.
            // Because TrackEvent(action, data) forwards to the three-argument overload, that
            // overload is the name recorded.
            var currentMethodName = (new StackTrace()).GetFrame(1)?.GetMethod()?.Name;

            lock (_analytics)
            {
                if (_analytics.Count > 30)
                {
                    _analytics.RemoveAt(0);
                }
                // A fixed en-US culture keeps the HH:mm:ss stamp identical whatever the device
                // locale is.
                _analytics.Add(DateTime.Now.ToString("HH:mm:ss", new CultureInfo("en-US")) + " (" + currentMethodName + ")" + "\n" + analytic + "\n");
            }
        }

        #endregion
    }
}
