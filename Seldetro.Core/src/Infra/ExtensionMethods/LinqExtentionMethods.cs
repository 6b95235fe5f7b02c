/*
 * Helpers over sequences, lists, dictionaries and strings that tolerate null input. The dictionary
 * and list mutators do nothing when the target is null. GetItemInIndex returns default instead of
 * throwing and logs through an ILogService resolved at the moment of failure.
 */
using Seldetro.Core.Interfaces;
using MvvmCross;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Seldetro.Core.Infra.ExtensionMethods
{
	public static class LinqExtentionMethods
	{
		/// <summary>
		/// This is lazy. The key selector runs during enumeration, source order is kept, and the
		/// first element for each key wins under the default key comparer.
		/// </summary>
		public static IEnumerable<TSource> DistinctBy<TSource, TKey>(this IEnumerable<TSource> source, Func<TSource, TKey> keySelector)
		{
			HashSet<TKey> seenKeys = new HashSet<TKey>();
			foreach (TSource element in source)
				if (seenKeys.Add(keySelector(element)))
					yield return element;
		}

        public static bool IsNotNull<T>(this T obj)
            where T : class
        {
            return !IsNull(obj);
        }

        public static bool IsNull<T>(this T obj)
            where T : class
        {
            return obj == null;
        }

        public static bool IsNullOrEmpty<T>(this IEnumerable<T> enumerable)
        {
            if (enumerable == null)
                return true;

            // Any checks at most one element, but on a lazy query this still starts its
            // evaluation.
            return !enumerable.Any();
        }
        public static bool IsNotNullOrEmpty<T>(this IEnumerable<T> list)
        {
            return !IsNullOrEmpty(list);
        }

        public static T GetItemInIndex<T>(this IList<T> list, int index, bool logError = true)
        {
            try
            {
                // An index at or past Count returns default without logging. A negative index or a
                // null list throws inside the try and is logged when logError is set.
                return index < list.Count ? list[index] : default(T);
            }
            catch (Exception exception)
            {
                if (logError)
                    Mvx.IoCProvider.Resolve<ILogService>().HandleException(exception);

                return default(T);
            }
        }

        #region Dictionary ext
        public static void RemoveIfExist<TKey, TValue>(this IDictionary<TKey, TValue> sd, TKey key)
        {
            if (sd.IsNotNull())
            {
                if (sd.ContainsKey(key))
                    sd.Remove(key);
            }
        }
        /// <summary>
        /// A missing key gets a new TValue made through its parameterless constructor, which is
        /// stored and returned. A null dictionary returns default and stores nothing.
        /// </summary>
        public static TValue AddOrGet<TKey, TValue>(this IDictionary<TKey, TValue> sd, TKey key)
        {
            TValue val = default(TValue);

            if (sd.IsNotNull())
            {
                if (sd.ContainsKey(key))
                    val = sd[key];
                else
                {
                    val = Activator.CreateInstance<TValue>();
                    sd.Add(key, val);
                }
            }
            return val;
        }
        public static void AddOrUpdate<TKey, TValue>(this IDictionary<TKey, TValue> sd, TKey key, TValue val)
        {
            if (sd.IsNotNull())
            {
                if (sd.ContainsKey(key))
                    sd[key] = val;
                else
                    sd.Add(key, val);
            }
        }
        #endregion

        #region IList ext
        /// <summary>
        /// The first match is replaced in place at its IndexOf position; if nothing matches, the
        /// object is appended at the end.
        /// </summary>
        public static void AddOrUpdate<TObj>(this IList<TObj> list, TObj obj, Func<TObj, bool> predicete) where TObj : class
        {
            if (list.IsNotNull())
            {
                TObj resultObj = list.FirstOrDefault(predicete);
                if (resultObj != null)
                {
                    int index = list.IndexOf(resultObj);
                    list[index] = obj;
                    return;
                }
                list.Add(obj);
            }
        }
        #endregion

        /// <summary>
        /// A null source or a null action makes this a silent no-op.
        /// </summary>
        public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
		{
			if (source == null || action == null)
				return;

			foreach (var curr in source)
			{
				action(curr);
			}
		}

		public static IEnumerable<int> AllIndexesOf(this string str, string value)
		{
			var indexes = new List<int>();
			if (string.IsNullOrEmpty(value))
				return indexes;

			// The search jumps past each hit, so matches do not overlap, e.g. "aaaa" with "aa"
			// gives 0 and 2.
			for (var index = 0; ; index += value.Length)
			{
				index = str.IndexOf(value, index, StringComparison.Ordinal);
				if (index == -1)
					break;
				indexes.Add(index);
			}
			return indexes;
		}

        /// <summary>
        /// The values are enumerated once into a list. An empty or single-item sequence counts as
        /// all equal.
        /// </summary>
        public static bool AllEqual<T>(this IEnumerable<T> values) where T : struct
        {
            var list = values.ToList();

            if (!list.Any())
            {
                return true;
            }

            T? first = list.First();

            return list.Skip(1).All(v => first.Equals(v));
        }

        /// <summary>
        /// Returns the last length characters, e.g. ("abcdef", 3) gives "def". Null, empty or
        /// shorter text comes back unchanged.
        /// </summary>
        public static string GetEnding(this string text, int length)
        {
            if (string.IsNullOrEmpty(text) || text.Length <= length)
            {
                return text;
            }

            return text.Substring(text.Length - length);
        }
    }
}
