/*
 * Analytics contract for tracking views and events, either as an action with optional data or as a
 * category, action and label, plus setting headers.
 */
using Seldetro.Core.Models.System;
using System.Collections.Generic;

namespace Seldetro.Core.Interfaces
{
    public interface IAnalytic
    {
        void TrackView(string viewName);
        void TrackEvent(string action, string data = "");
        void TrackEvent(string category, string action, string label);
        void SetHeaders(List<AnalyticHeader> headers);
    }
}
