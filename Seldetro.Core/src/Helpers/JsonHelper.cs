/*
 * Wraps Json.NET to serialize, parse, compare and copy objects, and loads typed data from JSON
 * text in a local file or an embedded resource. LocalJson and ResourceJson read the raw text and
 * hand it to DeSerializerResponse, which accepts an object (optionally narrowed by a token path)
 * or an array. Most members catch exceptions, log them through the ILogService resolved from the
 * container and return default(T) instead of throwing. SerializeObject writes dates as UTC, while
 * DeSerializerResponse converts them to local time.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Seldetro.Core.Infra;
using Seldetro.Core.Infra.ExtensionMethods;
using Seldetro.Core.Interfaces;
using MvvmCross;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Seldetro.Core.Helpers
{
	public static class JsonHelper
    {
        public static string SerializeObject<T>(T objectToSend)
        {
            var jsonSerializerSettings = new JsonSerializerSettings { DateTimeZoneHandling = DateTimeZoneHandling.Utc };
            return JsonConvert.SerializeObject(objectToSend, jsonSerializerSettings);
        }

        /// <summary>
        /// Text that parses as a JSON object is deserialized, after first being replaced by the
        /// token at path if a path is given; a path that matches nothing leaves null text and
        /// returns default(T). Any other text is parsed as an array and deserialized whole, and
        /// path is ignored. Text that is neither, including empty text, throws; the exception is
        /// logged as an API error and default(T) is returned.
        /// </summary>
        public static T DeSerializerResponse<T>(this string sReader, string path = null)
        {
            var jsonSerializerSettings = new JsonSerializerSettings { DateTimeZoneHandling = DateTimeZoneHandling.Local };
            var response = default(T);

            try
            {
                if (IsValidJSON(sReader))
                {
                    if (!string.IsNullOrEmpty(path))
                    {
                        sReader = JObject.Parse(sReader).SelectToken(path)?.ToString();
                    }

                    if (!string.IsNullOrWhiteSpace(sReader))
                    {
                        response = JsonConvert.DeserializeObject<T>(sReader, jsonSerializerSettings);
                    }

                }
                else
                {
                    var jArray = JArray.Parse(sReader);
                    if (!string.IsNullOrEmpty(jArray.ToString()))
                    {
                        response = JsonConvert.DeserializeObject<T>(sReader, jsonSerializerSettings);
                    }
                }



            }
            catch (Exception e)
            {
                AppServices.GetIocDependcy<ILogService>().Error("API", e.ToString());
            }

            return response;
        }

        public static bool IsValidJSON(string json)
        {
            // True only for a JSON object; arrays, primitives and malformed text all give false.
            try
            {
                JObject.Parse(json);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Conversion failures, including a null jObject, are logged with the target type and the
        /// JSON and give default(T).
        /// </summary>
        public static T TryGetObject<T>(JObject jObject)
        {
            var response = default(T);

            try
            {
                response = jObject.ToObject<T>();
            }
            catch (Exception e)
            {
                AppServices.GetIocDependcy<ILogService>().LogInfoAndBreak
                    (" Failed To TryGetObject" +
                     $"Type Of {typeof(T)}, " +
                     $"Json {jObject}, " +
                     $"Exception {e}");
            }

            return response;
        }

        public static Task<T> CloneObjectAsync<T>(object toCopy)
        {
            // Makes a deep copy by a JSON round-trip on the thread pool with default settings, so
            // only what the serializer writes reaches the copy.
            return Task.Run(() =>
            {
                var val = JsonConvert.SerializeObject(toCopy);
                return JsonConvert.DeserializeObject<T>(val);
            });
        }

        public static bool JsonCompare<T>(T obj, T another) where T : class
        {
            // Two nulls or the same instance count as equal; otherwise equality means identical
            // serialized text, so members the serializer skips are not compared.
            if (ReferenceEquals(obj, another)) return true;
            if ((obj == null) || (another == null)) return false;

            var objJson = JsonConvert.SerializeObject(obj);
            var anotherJson = JsonConvert.SerializeObject(another);

            return objJson == anotherJson;
        }

        public static Value GetPropValue<Source, Value>(Source src, string propName) where Source : class
        {
            var response = default(Value);

            try
            {
                if (src.IsNull() || string.IsNullOrWhiteSpace(propName))
                {
                    return response;
                }

                var filteredPropInfo = src.GetType().GetProperties().ToList();

                if (filteredPropInfo.IsNullOrEmpty())
                {
                    return response;
                }
                foreach (var prop in filteredPropInfo)
                {
                    // Names match case-insensitively and the loop does not stop at a hit, so with
                    // properties "Id" and "ID" the last one listed wins. A value that can't be
                    // cast to Value is caught and logged, and default is returned.
                    if (prop.Name.ToLower() == propName.ToLower())
                    {
                        response = (Value)prop.GetValue(src, null);

                    }
                }

            }
            catch (Exception e)
            {
                AppServices.GetIocDependcy<ILogService>().LogInfoAndBreak
                    (" Failed To GetPropValue" +
                  $"Type Of {typeof(Source)}, " +
                  $"Prop Name {propName}, " +
                  $"Exception {e}");
            }

            return response;
        }

        public static T LocalJson<T>(string fileName, string path = null)
        {
            var response = default(T);

            try
            {
                var strText = "";

                var strFullFileName = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData), fileName);
                // A missing file leaves the text empty, which DeSerializerResponse cannot parse,
                // so it logs an API error and returns default(T).
                if (File.Exists(strFullFileName))
                {
                    strText = File.ReadAllText(strFullFileName);
                }

                response = DeSerializerResponse<T>(strText, path);
            }
            catch (Exception e)
            {
                AppServices.GetIocDependcy<ILogService>().LogInfoAndBreak
                    (" Failed To LocalJson" +
                       $"Type Of {typeof(T)}, " +
                       $"File Name {fileName}, " +
                       $"Exception {e}");
            }

            return response;
        }

        public static T ResourceJson<T>(string fileName, string path = null)
        {
            var response = default(T);

            try
            {
                var assembly = Assembly.GetExecutingAssembly();
                // Takes the first resource whose name contains fileName as a substring, so
                // "items.json" would also match "old_items.json" if that resource is listed first;
                // no match returns default(T).
                var resourcesPath = assembly.GetManifestResourceNames().FirstOrDefault(r => r.Contains(fileName));

                if (string.IsNullOrEmpty(resourcesPath))
                {
                    return response;
                }

                string strText;
                using (Stream stream = assembly.GetManifestResourceStream(resourcesPath))

                using (var reader = new StreamReader(stream))
                {
                    strText = reader.ReadToEnd();
                    response = DeSerializerResponse<T>(strText, path);
                }
            }
            catch (Exception e)
            {
                AppServices.GetIocDependcy<ILogService>().LogInfoAndBreak
                    (" Failed To ResourceJson" +
                  $"Type Of {typeof(T)}, " +
                  $"File Name {fileName}, " +
                  $"Exception {e}");
            }

            return response;
        }
    }
}
