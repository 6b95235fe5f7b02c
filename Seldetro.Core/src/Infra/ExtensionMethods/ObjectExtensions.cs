/*
 * Turns an object's readable public properties into one line of text through reflection. Null
 * values, lists, nested class values and scalars are each formatted differently. Nested class
 * values and class-typed list items recurse by invoking AsString, made generic for their runtime
 * type. Lists go through ListPropertyToString, which uses GetInternalType to decide whether their
 * items are scalars or objects.
 */
using Seldetro.Core.Infra.Attributes;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;

namespace Seldetro.Core.Infra.ExtensionMethods
{
    public static class ObjectExtensions
    {
        /// <summary>
        /// At the top level, properties are read from the type argument T, not from a derived
        /// runtime type. The same ignore list, matched by PropertyInfo, is passed down through
        /// every recursion level.
        /// </summary>
        public static string AsString<T>(this T obj, string separator, List<PropertyInfo> ignoredPropertiesList = null) where T : class
        {
            if (obj == null)
                return string.Empty;

            if (typeof(T) == typeof(string))
                return obj.ToString();

            if (ignoredPropertiesList == null)
                ignoredPropertiesList = new List<PropertyInfo>();

            var prop = new List<string>();

            foreach (var pi in typeof(T).GetProperties().Where(pi => pi.CanRead && !ignoredPropertiesList.Contains(pi)))
            {
                var value = pi.GetValue(obj);

                switch (value)
                {
                    case null:
                        prop.Add(pi.Name + " is NULL");
                        continue;
                    // Lists are matched before the class check, so a list property is formatted
                    // item by item instead of as a nested object.
                    case System.Collections.IList lst:
                        prop.Add(pi.Name + ": " + ListPropertyToString(lst, ignoredPropertiesList));
                        continue;
                    default:
                        {
                            // The declared property type decides this case, e.g. an Address
                            // property holding City "X" gives "Address: [City = 'X']", with nested
                            // properties joined by ", ".
                            if (pi.PropertyType.GetTypeInfo().IsClass && !(value is string))
                            {
                                // Invoke's target is ignored for a static method; the value is
                                // passed again as the first argument.
                                var genericMethod = typeof(ObjectExtensions).GetMethod("AsString")?.MakeGenericMethod(value.GetType());
                                prop.Add($"{pi.Name}: [{genericMethod?.Invoke(value, new object[] { value, ", ", ignoredPropertiesList })}]");
                            }
                            else
                            {
                                prop.Add($"{pi.Name} = '{value}'");
                            }

                            break;
                        }
                }
            }

            return $"{string.Join(separator, prop)}";
        }

        static string ListPropertyToString(System.Collections.IList lst, List<PropertyInfo> ignoredPropertiesList)
        {
            // An empty list is reported as "[List is empty]" before its item type is looked at.
            if (lst.Count == 0)
                return "[List is empty]";
            bool internalTypeIsClass = false;
            var internalType = lst.GetInternalType()?.GetTypeInfo();
            // Strings are treated as scalars even though they are classes.
            if (internalType != null && internalType.IsClass && internalType.AsType() != typeof(string))
            {
                internalTypeIsClass = true;
            }
            var sb = new StringBuilder();

            // Class items appear one per line, indented and wrapped in braces; a scalar list such
            // as 1 and 2 gives "[1, 2]".
            sb.Append(internalTypeIsClass ? "\t[" : "[");

            for (var index = 0; index < lst.Count; index++)
            {
                if (internalTypeIsClass)
                {
                    var genericMethod = typeof(ObjectExtensions).GetMethod("AsString")?.MakeGenericMethod(internalType.AsType());
                    sb.Append($"\n\t\t{{{genericMethod?.Invoke(lst[index], new[] { lst[index], ", ", ignoredPropertiesList })}}}");
                }
                else
                {
                    sb.Append(lst[index]);
                }

                if (index != lst.Count - 1)
                {
                    sb.Append(", ");
                }
                else
                {
                    sb.Append(internalTypeIsClass ? "\n\t]" : "]");
                }
            }

            return sb.ToString();
        }

    }
}
