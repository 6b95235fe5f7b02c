// Replacement of MvvmCross (dictionary helpers), written from Seldetro's callers.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace MvvmCross.Base
{
    public static class MvxDictionaryExtensions
    {
        /// <summary>
        /// The public readable instance properties of the object by name; null gives an empty dictionary.
        /// </summary>
        public static IDictionary<string, object> ToPropertyDictionary(this object input)
        {
            if (input == null)
                return new Dictionary<string, object>();

            return input.GetType()
                        .GetProperties(BindingFlags.Public | BindingFlags.Instance)
                        .Where(p => p.CanRead && p.GetIndexParameters().Length == 0)
                        .GroupBy(p => p.Name)
                        .ToDictionary(g => g.Key, g => g.First().GetValue(input));
        }
    }
}
