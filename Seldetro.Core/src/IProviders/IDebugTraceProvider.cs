/*
 * Logger that also records view state for a given type and prefix.
 */
using System;

namespace Seldetro.Core.IProviders
{
    public interface IDebugTraceProvider : Interfaces.ILogger
    {
        void LogViewState(Type type, string prefix, string extensionMessage = "");
    }
}
