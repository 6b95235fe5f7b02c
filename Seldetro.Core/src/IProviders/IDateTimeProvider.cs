/*
 * Formats a DateTime as a date, a time, or with a caller-supplied format string.
 */
using System;

namespace Seldetro.Core.IProviders
{
    public interface IDateTimeProvider
    {
        string GetDateFormatted(DateTime dateTime);

        string GetDateTimeFormatted(DateTime dateTime, string format);

        string GetTimeFormatted(DateTime dateTime);
    }
}
