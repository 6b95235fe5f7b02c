// Replacement of MvvmCross's Android platform (binding: value conversion, UI-thread hand-off and warnings), written from Seldetro's callers.
using System;
using System.Globalization;
using System.Threading;
using Android.App;

namespace MvvmCross.Binding.Bindings
{
    internal static class MvxValueConversion
    {
        /// <summary>
        /// Fits a value to the type a property takes: nulls become the type's default, strings are parsed,
        /// numbers change width, anything goes to string through ToString. False when it cannot be done.
        /// </summary>
        public static bool TryConvert(object value, Type targetType, out object result)
        {
            result = value;
            if (targetType == null || targetType == typeof(object))
                return true;

            var underlying = Nullable.GetUnderlyingType(targetType);
            if (value == null || (underlying != null && value is string empty && empty.Length == 0))
            {
                result = targetType.IsValueType && underlying == null ? Activator.CreateInstance(targetType) : null;
                return true;
            }

            if (targetType.IsInstanceOfType(value))
                return true;

            if (targetType == typeof(string))
            {
                result = Convert.ToString(value, CultureInfo.CurrentCulture);
                return true;
            }

            var type = underlying ?? targetType;
            try
            {
                if (type.IsEnum)
                {
                    result = value is string text ? Enum.Parse(type, text, true) : Enum.ToObject(type, value);
                    return true;
                }

                if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(type))
                {
                    result = Convert.ChangeType(value, type, CultureInfo.CurrentCulture);
                    return true;
                }
            }
            catch (Exception e) when (e is FormatException || e is InvalidCastException || e is OverflowException || e is ArgumentException)
            {
            }

            result = null;
            return false;
        }

        /// <summary>
        /// Truth of a bound value as MvvmCross reads it: null, false, 0 and "" are false.
        /// </summary>
        public static bool ToBoolean(object value)
        {
            switch (value)
            {
                case null:
                    return false;
                case bool flag:
                    return flag;
                case string text:
                    return text.Length > 0;
                case IConvertible convertible when !(value is Enum):
                    try
                    {
                        return convertible.ToDouble(CultureInfo.InvariantCulture) != 0;
                    }
                    catch (Exception)
                    {
                        return true;
                    }
                default:
                    return true;
            }
        }
    }

    internal static class MvxUiThread
    {
        /// <summary>
        /// Runs at once on the UI thread (or when the host set no UI context); from any other thread it posts
        /// to the host's UI context.
        /// </summary>
        public static void Run(Action action)
        {
            var ui = ActivityHost.UiContext;
            if (ui == null || SynchronizationContext.Current == ui)
                action();
            else
                ui.Post(_ => action(), null);
        }
    }

    internal static class MvxBindingLog
    {
        public static void Warning(string message)
        {
            Console.Error.WriteLine("MvxBind: " + message);
        }
    }
}
