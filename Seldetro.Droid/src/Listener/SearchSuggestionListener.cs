/*
 * Forwards SearchView suggestion taps to a replaceable callback, passing the tapped position.
 */
using System;
using Android.Support.V7.Widget;

namespace Seldetro.Droid.Listener
{
    public class SearchSuggestionListener : Java.Lang.Object, SearchView.IOnSuggestionListener
    {
        public Action<int> SuggestionClickAction { get; set; }
        public SearchSuggestionListener(Action<int> suggestionClickAction)
        {
            SuggestionClickAction = suggestionClickAction;
        }
        public bool OnSuggestionClick(int position)
        {
            SuggestionClickAction?.Invoke(position);
            // Returning false keeps the SearchView's default suggestion handling after the
            // callback runs.
            return false;
        }

        public bool OnSuggestionSelect(int position)
        {
            return false;
        }
    }
}
