// Stand-in for the part of the Xamarin.Android base library (its mscorlib) that netstandard2.0 lacks:
// KeyValuePair<TKey, TValue>.Deconstruct, so a pair can be taken apart as (key, value).
namespace System.Collections.Generic
{
    public static class KeyValuePairExtensions
    {
        public static void Deconstruct<TKey, TValue>(this KeyValuePair<TKey, TValue> pair, out TKey key, out TValue value)
        {
            key = pair.Key;
            value = pair.Value;
        }
    }
}
