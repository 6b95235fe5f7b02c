using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;

namespace Seldetro.Core.Converters
{
    // the reason to have this implementation is to handle unknown enum messages from server
    // in case of unknown enum key , we ignore that key item without getting an error

    // also in case of unknown enum value , we pass the default value
    public class DictionaryWithSpecialEnumKeyConverter<TEnumKey, TValue> : JsonConverter
        where TEnumKey : struct
        where TValue : class
    {
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            if (value == null)
                return;

            serializer.Serialize(writer, value);
        }

        /// <summary>
        /// Reads keys as strings first so unknown names can be dropped instead of failing the whole
        /// object.
        /// </summary>
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.Null)
                return null;

            //Here we are implementing the Converter to safely handle enum values passed in json
            IDictionary specialDict = new Dictionary<string, TValue>();
            IDictionary result = new Dictionary<TEnumKey, TValue>();
            serializer.Populate(reader, specialDict);

            // The enum's DefaultValue name marks the fallback member; keys with that name are left
            // out of the result.
            var enumDefaultValueAttribute = typeof(TEnumKey).GetTypeInfo().GetCustomAttribute<DefaultValueAttribute>();
            var defaultEnumValueName = "";
            if (enumDefaultValueAttribute != null)
            {
                defaultEnumValueName = enumDefaultValueAttribute.Value.ToString().ToLower().Trim();
            }

            foreach (DictionaryEntry item in specialDict)
            {
                // Keys are lowered and trimmed before matching, so " Red " matches Red.
                var enumKeyName = item.Key.ToString().ToLower().Trim();
                if (enumKeyName != defaultEnumValueName)
                {
                    // Keys that do not parse are skipped silently; a duplicate parsed key throws
                    // on Add.
                    if (Enum.TryParse(enumKeyName, true, out TEnumKey enumValue))
                    {
                        // Values that are not TValue become null.
                        result.Add(enumValue, item.Value as TValue);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Accepts any type, so it must be applied only through an attribute, not added to global
        /// converters.
        /// </summary>
        public override bool CanConvert(Type objectType)
        {
            return true;
        }
    }
}
