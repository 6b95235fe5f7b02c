/*
 * Fans each log call out to a list of ILogger providers, and implements ILogger itself so it can
 * stand in for one. The constructor seeds the list with one provider resolved from the MvvmCross
 * container, chosen by dev mode. LogToInternalFile, AddProvider and RemoveProvider then grow or
 * shrink that same list. Info and Warn are dropped below MinVerbosityLevel, while Error and
 * SetDeviceString go to every provider in the list. HandleException turns an exception into one
 * Error entry tagged EXCEPTION.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Seldetro.Core.Enums;
using Seldetro.Core.Interfaces;
using Seldetro.Core.Infra;
using MvvmCross;
using Seldetro.Core.IProviders;

namespace Seldetro.Core.Services
{
    public class LogService : ILogService, ILogger
    {
        private List<ILogger> _logProviders;
        private bool _logToInternalFile;

        public VerbosityLevel MinVerbosityLevel { get; set; }
        public bool EnableExtendedLog { get; set; }
        public bool LogToInternalFile
        {
            get => _logToInternalFile;
            set
            {
                _logToInternalFile = value;
                // Each set resolves the file provider again, then adds it (without duplicating)
                // when true or removes it when false.
                AddRemoveProvider(Mvx.IoCProvider.Resolve<ILogFileProvider>(), value);
            }
        }
        public LogService()
        {
            SetDefaultLogProviders();
        }
        /// <summary>
        /// The list is replaced, not cleared. Providers added earlier, including one added through
        /// LogToInternalFile, are dropped while that flag keeps its value.
        /// </summary>
        public void SetDefaultLogProviders()
        {
            _logProviders = new List<ILogger>();

            if (AppConsts.IsDevMode()) _logProviders.Add(Mvx.IoCProvider.Resolve<IDebugTraceProvider>());
            else _logProviders.Add(Mvx.IoCProvider.Resolve<IBugfenderProvider>());
        }

        public void Info(string tag, string text)
        {
            // Info passes only when MinVerbosityLevel is at or below Info in the enum's underlying
            // order. Warn below uses the same rule with Warn.
            if (MinVerbosityLevel > VerbosityLevel.Info) return;
            _logProviders?.ForEach(provider => provider.Info(tag, text));
        }

        public void Warn(string tag, string text)
        {
            if (MinVerbosityLevel > VerbosityLevel.Warn) return;
            _logProviders?.ForEach(provider => provider.Warn(tag, text));
        }

        /// <summary>
        /// There is no verbosity check here, so errors are forwarded whatever MinVerbosityLevel is.
        /// </summary>
        public void Error(string tag, string text)
        {
            _logProviders?.ForEach(provider => provider.Error(tag, text));
        }

        public void SetDeviceString(string key, string val)
        {
            _logProviders?.ForEach(provider => provider.SetDeviceString(key, val));
        }


        public void HandleException(Exception ex)
        {
            if (ex == null) return;

            // The stack trace comes first, then the message. Only the inner exception's trimmed
            // message is appended; its stack trace and any deeper inner exceptions are left out.
            var logMessage = new StringBuilder("Exception occurred. StackTrace:\n" + ex.StackTrace + "\nMessage: " + ex.Message);
            if (ex.InnerException?.Message != null)
            {
                logMessage.Append("\nInnerException: " + ex.InnerException.Message.Trim());
            }

            Error("EXCEPTION", logMessage.ToString());
        }

        public void LogInfoAndBreak(string msg)
        {
            Info("DEBUG", msg);
        }

        /// <summary>
        /// This returns the live list, so a caller that changes it changes which providers receive
        /// logs.
        /// </summary>
        public List<ILogger> GetLogProviders()
        {
            return _logProviders;
        }

        public void AddProvider(ILogger logger)
        {
            if (!_logProviders.Contains(logger))
                _logProviders.Add(logger);
        }

        public void RemoveProvider(ILogger logger)
        {
            if (_logProviders.Contains(logger))
                _logProviders.Remove(logger);
        }
        /// <summary>
        /// Unlike RemoveProvider, removal here skips the Contains check. List.Remove simply returns
        /// false when the logger is absent.
        /// </summary>
        private void AddRemoveProvider(ILogger logger, bool toAdd)
        {
            if (toAdd)
            {
                if (!_logProviders.Contains(logger))
                    _logProviders.Add(logger);
            }
            else { _logProviders.Remove(logger); }
        }
    }
}
