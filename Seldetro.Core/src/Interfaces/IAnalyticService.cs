/*
 * An IAnalytic that also exposes a list of IAnalytic providers, sets default log providers for an
 * optional EnvironmentMode, and gets or sets the analytic headers.
 */
using Seldetro.Core.Enums;
using Seldetro.Core.Models.System;
using System.Collections.Generic;

namespace Seldetro.Core.Interfaces
{
    public interface IAnalyticService : IAnalytic
    {
        List<IAnalytic> AnalyticProviders { get; }

        void SetDefaultLogProviders(EnvironmentMode? environmentMode = null);

        List<AnalyticHeader> GetAnalyticHeader();

        void SetAnalyticHeader();
    }
}
