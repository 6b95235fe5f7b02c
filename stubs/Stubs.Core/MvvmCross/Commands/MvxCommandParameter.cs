// Replacement of MvvmCross (command parameter conversion), written from Seldetro's callers.
using System;
using System.Globalization;

namespace MvvmCross.Commands
{
    /// <summary>
    /// Turns the object a view passes (often a string from a layout) into the command's parameter type.
    /// </summary>
    internal static class MvxCommandParameter
    {
        public static T To<T>(object parameter)
        {
            if (parameter == null)
                return default(T);
            if (parameter is T typed)
                return typed;

            var target = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
            if (target.IsEnum)
                return (T)Enum.Parse(target, parameter.ToString());

            return (T)Convert.ChangeType(parameter, target, CultureInfo.InvariantCulture);
        }
    }
}
