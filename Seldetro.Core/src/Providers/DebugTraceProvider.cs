/*
 * Implements the debug trace provider. Info, Warn and Error all route through Trace with a
 * matching TraceLevel, while LogViewState derives a short view name from a type before calling
 * Trace. Both paths stop immediately when no debugger is attached.
 */
using System;
using System.Diagnostics;
using Seldetro.Core.Enums;
using Seldetro.Core.Infra;
using Seldetro.Core.Interfaces;
using Seldetro.Core.IProviders;
using MvvmCross;

namespace Seldetro.Core.Providers
{
    public class DebugTraceProvider : IDebugTraceProvider
    {
        public VerbosityLevel MinVerbosityLevel { get; set; }

        public void Info(string tag, string text) => Trace(TraceLevel.Info, tag, text);

        public void Warn(string tag, string text) => Trace(TraceLevel.Warning, tag, text);

        public void Error(string tag, string text) => Trace(TraceLevel.Error, tag, text);

        public void SetDeviceString(string key, string val)
        {
        }

        private void Trace(TraceLevel level, string tag, string message)
        {
            // do not log if debugger is not attached
            if (!Debugger.IsAttached)
            {
                return;
            }
        }

        #region Bizmodel need tracker: LogViewState
        public void LogViewState(Type type, string prefix, string extensionMessage = "")
        {
            if (!Debugger.IsAttached)
            {
                return;
            }
            try
            {
                string viewName = "";
                if (type != null)
                {
                    var fullName = type.ToString();
                    // For Seldetro.Core.ViewModels.DashboardViewModel, the start is just after the
                    // last dot and the end is the last "Model", which gives DashboardView.
                    int viewStatemodelEndPoint = fullName.LastIndexOf("Model", StringComparison.Ordinal);
                    int viewStateModelStartPoint = fullName.LastIndexOf(".", StringComparison.Ordinal) + 1;
                    // A type name without "Model", or with "Model" only before the last dot, gives
                    // a negative length and throws; the catch below hands that exception to the
                    // log service.
                    viewName = fullName.Substring(viewStateModelStartPoint, viewStatemodelEndPoint - viewStateModelStartPoint);
                }
                // The composed message goes in the tag position, with empty text.
                Trace(TraceLevel.Verbose, prefix + " " + viewName + "  ,  " + extensionMessage, "");
            }
            catch (Exception ex)
            {
                Mvx.IoCProvider.Resolve<ILogService>().HandleException(ex);
            }
        }
        #endregion

    }
}
