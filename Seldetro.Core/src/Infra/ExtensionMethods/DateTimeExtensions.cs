/*
 * Strict range check on ticks: a value equal to either bound is outside, and Kind is ignored.
 */
using System;


namespace Seldetro.Core.Infra.ExtensionMethods
{
    public static class DateTimeExtensions
    {
        public static bool IsBetween(this DateTime current, DateTime from, DateTime to)
        {
            return (current.Ticks > from.Ticks && current.Ticks < to.Ticks);
        }
    }
}
