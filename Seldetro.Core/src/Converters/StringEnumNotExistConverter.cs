/*
 * Enum reader that tolerates names the enum does not define. A name matched exactly or
 * case-insensitively goes to the base StringEnumConverter. Any other value, including null, falls
 * back to the enum's DefaultValueAttribute value, or to null when there is none.
 */
using Seldetro.Core.Interfaces;
using MvvmCross;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;

namespace Seldetro.Core.Converters
{
    // the reason to have this implementation is to handle unknown enum messages from server
    public class StringEnumNotExistConverter : StringEnumConverter
    {
        /// <summary>
        /// Resolved at construction, so the IoC container must be ready before this converter is
        /// created.
        /// </summary>
        private readonly ILogService _logService = Mvx.IoCProvider.Resolve<ILogService>();

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            // Read before the Nullable unwrap, so for a nullable enum it looks at Nullable<T>,
            // which has no such attribute, and unknown values give null.
            var defaultValue = objectType.GetTypeInfo().GetCustomAttribute<DefaultValueAttribute>();

            if (objectType.IsConstructedGenericType && objectType.GetGenericTypeDefinition() == typeof(Nullable<>))
            {
                objectType = Nullable.GetUnderlyingType(objectType);
            }

            // Numeric tokens such as 2 never equal an enum name, so they always take the default
            // path.
            if (reader.Value != null &&
                Enum.GetNames(objectType).Any(s =>
                    s == reader.Value.ToString() || s.ToLower() == reader.Value.ToString().ToLower()))
            {
                return base.ReadJson(reader, objectType, existingValue, serializer);
            }

            if (defaultValue == null)
            {
                return null;
            }

            var result = defaultValue.Value;

            // When the default is named "Null", the unknown value is reported through
            // LogInfoAndBreak before the default is returned.
            if (result.ToString() == "Null")
            {
                _logService.LogInfoAndBreak($"Enum is not valid ! Enum Type : {objectType} , Enum Value : {reader.Value}");
            }

            return result;
        }
    }
}
