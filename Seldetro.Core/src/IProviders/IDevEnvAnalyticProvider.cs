/*
 * Analytic contract that also exposes a read-only AnalyticOutput string.
 */
using Seldetro.Core.Interfaces;

namespace Seldetro.Core.IProviders
{
    public interface IDevEnvAnalyticProvider : IAnalytic
    {
        string AnalyticOutput { get; }
    }
}
