/*
 * Defines a tagged logger with a minimum verbosity level. It also defines a log service that is
 * itself a logger while keeping a list of provider loggers that it can add, remove or reset to
 * defaults.
 */
namespace Seldetro.Core.Interfaces
{
    using System;
    using System.Collections.Generic;
    using Seldetro.Core.Enums;

    public interface ILogger
    {
        VerbosityLevel MinVerbosityLevel { get; set; }

        void Info(string tag, string text);

        void Warn(string tag, string text);

        void Error(string tag, string text);

        void SetDeviceString(string key, string val);
    }

    public interface ILogService : ILogger
    {
        void HandleException(Exception ex);

        void LogInfoAndBreak(string msg);

        bool EnableExtendedLog { get; set; }

        List<ILogger> GetLogProviders();

        void AddProvider(ILogger logger);

        void RemoveProvider(ILogger logger);

        void SetDefaultLogProviders();

        bool LogToInternalFile { get; set; }
    }
}
