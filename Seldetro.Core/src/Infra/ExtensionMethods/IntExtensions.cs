using System;
using Seldetro.Core.Converters;

namespace Seldetro.Core.Infra.ExtensionMethods
{
    public static class IntExtensions
    {
        /// <summary>
        /// Zero or negative gives an empty string. The hours include whole days, e.g. 1500 minutes
        /// gives "25" hours and "0" minutes is omitted.
        /// </summary>
        public static string MinuetsToText(this int minuets)
        {
            string result = string.Empty;

            if (minuets > 0)
            {
                TimeSpan time = TimeSpan.FromMinutes(minuets);

                if (time.TotalHours >= 1)
                {
                    // The trailing space separates hours from minutes but remains when minutes are
                    // zero.
                    result = $"{(int)time.TotalHours}{TextSourceValueConverter.Instance.GetTranslation("Hours_Short")} ";
                }

                if (time.Minutes > 0)
                {
                    result += $"{time.Minutes}{TextSourceValueConverter.Instance.GetTranslation("Minutes_Short")}";
                }

            }

            return result;
        }
    }
}
